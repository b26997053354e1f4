// Stand-in for Android.Views.ViewPropertyAnimator (Android host API)
namespace Android.Views
{
    /// <summary>
    /// Animates view properties; the animation ends at once, with the end values set.
    /// </summary>
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View _view;

        internal ViewPropertyAnimator(View view)
        {
            _view = view;
        }

        public ViewPropertyAnimator Rotation(float value)
        {
            _view.Rotation = value;
            return this;
        }
    }
}
