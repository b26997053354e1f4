using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;
using TimeTracker.Localisation;
using Unity;
using Weltador.Uma.Framework;
using Weltador.Uma.Framework.Profiles;
using Weltador.Uma.Framework.Security;
using Weltador.Uma.Framework.UI;
using Weltador.Uma.UI.Controls;
using Weltador.Uma.UI.Dialogs;
using Weltador.Uma.UI.Model;
using Weltador.Uma.UI.Summaries;
using Xunit;

namespace TimeTracker.Tests
{
    /// <summary>
    /// A small summary list in the device: rows in Sort order with the SummaryDef's values, a row
    /// tap reaching OnItemSelected, and the layout designer (cancel keeps the layout, a pick
    /// changes what the rows show).
    /// </summary>
    public class SummaryListTests
    {
        [Fact]
        public void ListShowsSortedRowsTakesTapsAndUsesTheDesignerLayout()
        {
            using var device = new Device();
            var container = new UnityContainer();
            var profile = new RoamingProfile();
            var controller = new NumberUiController(new UiMetaModel(new LocalisedStrings()), profile);
            container.RegisterInstance<IRoamingProfile>(profile);
            container.RegisterInstance<IUiMetaModel>(new UiMetaModel(new LocalisedStrings()));
            container.RegisterInstance<IUiController>(controller);
            Resolver.Handler = new Handler(container);

            var list = device.Start<NumberList>();
            Assert.Equal(new[] { "one", "two", "three" }, Rows(device));

            device.Tap("two");
            Assert.Equal(2, list.Selected.Value);

            device.Menu("Layout");
            Assert.IsType<SummaryDefDesignerDialog>(device.CurrentActivity);
            device.Back();
            Assert.Same(list, device.CurrentActivity);
            Assert.Equal(new[] { "one", "two", "three" }, Rows(device));

            device.Menu("Layout");
            device.Tap("Wide");
            Assert.Same(list, device.CurrentActivity);
            Assert.Equal(new[] { "one|1st", "two|2nd", "three|3rd" }, Rows(device));
        }

        private static IEnumerable<string> Rows(Device device)
        {
            return device.Views.OfType<SummaryPanel>()
                .Select(p => string.Join("|", Enumerable.Range(0, p.ChildCount).Select(i => ((TextView)p.GetChildAt(i)).Text)))
                .ToList();
        }

        public class Number
        {
            public Number(int value, string word, string ordinal)
            {
                Value = value;
                Word = word;
                Ordinal = ordinal;
            }

            public int Value { get; }

            [SummaryField(1)]
            public string Word { get; }

            [SummaryField(2, "Wide")]
            public string Ordinal { get; }
        }

        public class NumberList : SummaryListActivity<Number>
        {
            public Number Selected { get; private set; }

            public override bool ShowNavigationMenu => false;

            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                Initialize(Resolver.Resolve<IUiController>());
                Items.Sort = (x, y) => x.Value.CompareTo(y.Value);
            }

            protected override void OnStart()
            {
                base.OnStart();
                Adapter = new NumberAdapter { SummaryDef = SummaryDef };
                using (Items.DeferRefresh())
                {
                    Items.Clear();
                    Items.Add(new Number(3, "three", "3rd"));
                    Items.Add(new Number(1, "one", "1st"));
                    Items.Add(new Number(2, "two", "2nd"));
                }
            }

            protected override void OnItemSelected(Number item)
            {
                Selected = item;
            }
        }

        private class NumberAdapter : SummaryListAdapter<Number>
        {
            public override View GetItemView(Number item, View convertView, ViewGroup parent, int itemPosition)
            {
                var row = convertView as SummaryPanelContainer ?? new SummaryPanelContainer(parent.Context);
                row.SummaryPanel.DataContext = item;
                row.SummaryPanel.SummaryDef = SummaryDef;
                return row;
            }
        }

        /// <summary>
        /// Opens the designer from the foreground activity, as the app's controller does.
        /// </summary>
        private class NumberUiController : UiController
        {
            public NumberUiController(IUiMetaModel uiMetaModel, IRoamingProfile roamingProfile)
                : base(uiMetaModel, roamingProfile, new AllowAllPermissions())
            {
            }

            protected override IEnumerable<string> GetDesignerLayoutVariants()
            {
                return new[] { "Regular", "Wide" };
            }

            protected override async Task<bool> ShowSummaryDefDesigner(IEnumerable<SummaryDef> summaryDefVariants, IEnumerable<object> exampleItems)
            {
                var activity = (UmaActivity)Device.Current.CurrentActivity;
                var result = await activity.StartActivityForResultAsync(new Intent(activity, typeof(SummaryDefDesignerDialog)), summaryDefVariants);
                return result.ResultCode == Result.Ok;
            }
        }

        private class Handler : IResolverHandler
        {
            public Handler(IUnityContainer container)
            {
                CurrentContainer = container;
            }

            public IUnityContainer CurrentContainer { get; }
        }
    }
}
