using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Weltador.Uma.Framework.Profiles;
using Weltador.Uma.Framework.Security;
using Weltador.Uma.UI.Helpers;
using Weltador.Uma.UI.Model;
using Weltador.Uma.UI.Summaries;

namespace Weltador.Uma.Framework.UI
{
    /// <summary>
    /// Base of the app's UI controller: chooses form and summary layouts by orientation and opens the summary-layout
    /// designer. The app overrides the hooks.
    /// </summary>
    public abstract class UiController : IUiController, ISummaryDefController
    {
        protected UiController(IUiMetaModel uiMetaModel, IRoamingProfile roamingProfile, IPermissions permissions)
        {
            UiMetaModel = uiMetaModel;
            RoamingProfile = roamingProfile;
        }

        protected IUiMetaModel UiMetaModel { get; }

        /// <summary>
        /// Keeps the user's layout choices.
        /// </summary>
        protected IRoamingProfile RoamingProfile { get; }

        #region Layout hooks

        protected virtual string GetFormLayoutVariant(Orientation? desiredOrientation)
        {
            return LayoutVariantHelper.GetFormLayoutVariant(desiredOrientation);
        }

        protected virtual string GetSummaryDefLayoutVariant(Orientation? desiredOrientation)
        {
            return LayoutVariantHelper.GetSummaryDefLayoutVariant(desiredOrientation);
        }

        /// <summary>
        /// The layout variants the designer offers.
        /// </summary>
        protected virtual IEnumerable<string> GetDesignerLayoutVariants()
        {
            return new[] { LayoutVariantHelper.Regular };
        }

        /// <summary>
        /// Opens the designer for the variants; true when the user accepted a change.
        /// </summary>
        protected abstract Task<bool> ShowSummaryDefDesigner(IEnumerable<SummaryDef> summaryDefVariants, IEnumerable<object> exampleItems);

        #endregion

        #region Summary definitions

        /// <summary>
        /// The variant picked in the designer (kept in the roaming profile), else the one for the orientation.
        /// </summary>
        public SummaryDef GetSummaryDef(Type itemType)
        {
            var variant = RoamingProfile.GetValue(SummaryDef.GetProfileKey(itemType)) ?? GetSummaryDefLayoutVariant(null);
            return UiMetaModel.GetSummaryDef(itemType, variant);
        }

        /// <summary>
        /// Opens the designer with the item type's definition in each designer variant.
        /// </summary>
        public Task<bool> DesignSummaryDef(Type itemType, IEnumerable<object> exampleItems)
        {
            var variants = GetDesignerLayoutVariants().Select(v => UiMetaModel.GetSummaryDef(itemType, v)).ToList();
            return ShowSummaryDefDesigner(variants, exampleItems);
        }

        #endregion
    }
}
