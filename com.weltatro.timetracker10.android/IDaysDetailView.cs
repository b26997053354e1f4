/*
 * Contract for a view with one parameterless Initialize method.
 */
namespace com.weltatro.timetracker10.android
{
    interface IDaysDetailView
    {
        void Initialize();
    }
}
