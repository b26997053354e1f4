/*
 * Resolves localised display names for row types, their attributes and enumeration values from two
 * resource tables embedded in this assembly. Each lookup builds a key, queries the matching
 * ResourceManager with the Culture inherited from Resources, and reports success only when a
 * non-empty string comes back.
 */
using System;
using System.Reflection;
using System.Resources;
using Weltador.Uma.Utility;


namespace TimeTracker.Localisation
{
    public class LocalisedStrings : Resources, IModelDisplayNameProvider
    {
        /// <summary>
        /// One static instance shared by every LocalisedStrings and exposed through Loc, distinct
        /// from the Resources state this object inherits.
        /// </summary>
        private static readonly Resources _resources = new Resources();
        private readonly ResourceManager _entityResourceManager;
        private readonly ResourceManager _enumResourceManager;


        public Resources Loc
        {
            get { return _resources; }
        }


        public LocalisedStrings()
        {
            Assembly assembly = typeof(LocalisedStrings).GetTypeInfo().Assembly;

            _entityResourceManager = new ResourceManager("TimeTracker.Localisation.EntityStrings", assembly);
            _enumResourceManager   = new ResourceManager("TimeTracker.Localisation.EnumerationStrings", assembly);
        }


        public bool TryGetEntityDisplayName(Type rowType, out string displayName)
        {
            string entityName = rowType.Name.RemoveSuffix("Row");

            displayName = _entityResourceManager.GetString(entityName, Culture);

            // GetString yields null for a missing key, so both a missing key and an empty entry
            // return false.
            return !String.IsNullOrEmpty(displayName);
        }


        public bool TryGetEntityAttributeDisplayName(Type rowType, string attribute, out string displayName)
        {
            string entityName        = rowType.Name.RemoveSuffix("Row");
            // Invariant formatting keeps keys independent of the current culture.
            string entityAttribute   = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}_{1}", entityName, attribute);

            displayName              = _entityResourceManager.GetString(entityAttribute, Culture);

            return !String.IsNullOrEmpty(displayName);
        }


        public bool TryGetEnumerationDisplayName(Type enumType, object value, out string displayName)
        {
            // A boxed enum formats as its member name, giving keys such as Status_Open.
            string enumValueName = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}_{1}", enumType.Name, value);

            displayName = _enumResourceManager.GetString(enumValueName, Culture);

            return !String.IsNullOrEmpty(displayName);
        }
    }
}
