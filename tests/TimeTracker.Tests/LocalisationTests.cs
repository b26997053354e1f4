/*
 * Checks that the localisation layer takes its values from the resource tables: a plain resource
 * string, an entity display name looked up by type, and a lookup that fails.
 */
using TimeTracker.Localisation;
using Xunit;

namespace TimeTracker.Tests
{
    /// <summary>
    /// The 004 strings and display names.
    /// </summary>
    public class LocalisationTests
    {
        private class TimeRegNotesRow
        {
        }

        [Fact]
        public void StringsAndDisplayNamesComeFromTheResourceTables()
        {
            var strings = new LocalisedStrings();

            Assert.Equal("Limits", Resources.AbsenceLimits);
            Assert.True(strings.TryGetEntityDisplayName(typeof(TimeRegNotesRow), out var name));
            Assert.Equal("Note", name);
            // The test expects no display name for a weekday value, and
            // TryGetEnumerationDisplayName reports that by returning false.
            Assert.False(strings.TryGetEnumerationDisplayName(typeof(System.DayOfWeek), System.DayOfWeek.Friday, out _));
        }
    }
}
