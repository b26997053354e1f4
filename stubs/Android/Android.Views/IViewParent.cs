// Stand-in for Android.Views.IViewParent (Android host API)
namespace Android.Views
{
    /// <summary>
    /// The parent of a view.
    /// </summary>
    public interface IViewParent
    {
        IViewParent Parent { get; }

        void RequestLayout();
    }
}
