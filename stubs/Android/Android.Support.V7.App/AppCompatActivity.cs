// Stand-in for Android.Support.V7.App.AppCompatActivity (Android host API)
using Android.Support.V4.App;

namespace Android.Support.V7.App
{
    /// <summary>
    /// An activity with the support library's action bar and fragments.
    /// </summary>
    public class AppCompatActivity : FragmentActivity
    {
    }
}
