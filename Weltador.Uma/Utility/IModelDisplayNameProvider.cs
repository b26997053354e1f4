using System;

namespace Weltador.Uma.Utility
{
    /// <summary>
    /// Gives the display names of row types, their fields and enum values.
    /// </summary>
    public interface IModelDisplayNameProvider
    {
        bool TryGetEntityDisplayName(Type rowType, out string displayName);

        bool TryGetEntityAttributeDisplayName(Type rowType, string attribute, out string displayName);

        bool TryGetEnumerationDisplayName(Type enumType, object value, out string displayName);
    }
}
