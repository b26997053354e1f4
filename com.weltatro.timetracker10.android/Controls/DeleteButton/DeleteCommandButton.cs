/*
 * Image button that shows the delete icon, fills its parent's width and wraps its height. Hidden
 * switches the button between invisible and visible. Invisible keeps the button's space in the
 * layout, so neighbouring views don't shift when it is hidden.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Windows.Input;

namespace com.weltatro.timetracker10.android.Controls.DeleteButton
{
    class DeleteCommandButton : ImageButton
    {
        Context _context;
        bool _hidden;

        public ICommand Command { get; set; }

        public DeleteCommandButton(Context context) : base(context)
        {
            _context = context;
            Initialize();
        }

        public void Initialize()
        {
            this.SetImageResource(Resource.Drawable.ic_delete);
            this.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        }

        public bool Hidden
        {
            get { return _hidden; }
            set
            {
                // _hidden only mirrors the last value assigned here, so a Visibility change made
                // elsewhere isn't reflected by the getter.
                _hidden = value;
                if (value)
                {
                    this.Visibility = ViewStates.Invisible;
                }
                else
                {
                    this.Visibility = ViewStates.Visible;
                }
            }
        }
    }
}
