using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using Weltador.Uma.Framework;
using Weltador.Uma.Framework.Profiles;
using Weltador.Uma.UI.Controls;
using Weltador.Uma.UI.Model;
using Weltador.Uma.UI.Summaries;
using UmaStrings = Weltador.Uma.UI.Properties.Resources;

namespace Weltador.Uma.UI.Dialogs
{
    /// <summary>
    /// The list layout designer: shows each SummaryDef variant it is opened with (the payload of
    /// StartActivityForResultAsync) with the values its rows show. Picking one keeps it in the
    /// roaming profile and finishes with Result.Ok; Back leaves the profile as it was.
    /// </summary>
    [Activity(Label = "SummaryDefDesignerDialog")]
    public class SummaryDefDesignerDialog : UmaActivity
    {
        private LinearLayout _variantsView;

        public override bool ShowNavigationMenu => false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Title = UmaStrings.Layout;
            _variantsView = new LinearLayout(this) { Orientation = Android.Widget.Orientation.Vertical };
            SetContentView(_variantsView);
        }

        /// <summary>
        /// Adds a button per variant, with the names of the values its rows show below it.
        /// </summary>
        public override void OnNavigateTo(object navParam)
        {
            var profile = Resolver.Resolve<IRoamingProfile>();
            var displayNames = Resolver.Resolve<IUiMetaModel>().DisplayNames;
            foreach (var summaryDef in (IEnumerable<SummaryDef>)navParam)
            {
                var pick = new Button(this) { Text = summaryDef.LayoutVariant };
                pick.Click += (sender, e) =>
                {
                    profile.SetValue(SummaryDef.GetProfileKey(summaryDef.ItemType), summaryDef.LayoutVariant);
                    SetResult(Result.Ok);
                    Finish();
                };
                var fields = summaryDef.Fields.Select(f => displayNames.TryGetEntityAttributeDisplayName(summaryDef.ItemType, f, out var name) ? name : f);
                _variantsView.AddView(pick);
                _variantsView.AddView(new TextView(this) { Text = string.Join(", ", fields) });
            }
        }
    }
}
