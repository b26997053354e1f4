// Stand-in for Android.Database.DataSetObserver (Android host API)
namespace Android.Database
{
    /// <summary>
    /// Told when an adapter's data changes.
    /// </summary>
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged()
        {
        }
    }
}
