using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Weltador.Uma.Framework;
using Weltador.Uma.UI.Services;
using UmaStrings = Weltador.Uma.UI.Properties.Resources;

namespace Weltador.Uma.UI.Controls
{
    /// <summary>
    /// Base of the framework's screens: the navigation drawer around the screen's layout, action-bar items, navigation
    /// parameters (OnNavigateTo) and activity results as tasks.
    /// </summary>
    public class UmaActivity : AppCompatActivity
    {
        #region Fields

        private static int _lastRequestCode;
        private readonly List<ActionMenuItem> _actionMenuItems = new List<ActionMenuItem>();
        private readonly Dictionary<IMenuItem, ActionMenuItem> _shownItems = new Dictionary<IMenuItem, ActionMenuItem>();
        private readonly Dictionary<int, TaskCompletionSource<ActivityResult>> _pendingResults = new Dictionary<int, TaskCompletionSource<ActivityResult>>();
        private View _drawer;
        private IMenuItem _drawerToggle;

        #endregion

        #region Properties

        /// <summary>
        /// True (the default) puts the app's navigation drawer around the screen's layout.
        /// </summary>
        public virtual bool ShowNavigationMenu => true;

        #endregion

        #region Public methods

        /// <summary>
        /// Puts the item on the action bar; the menu is rebuilt when its Enabled changes.
        /// </summary>
        public void AddActionMenuItem(ActionMenuItem item)
        {
            _actionMenuItems.Add(item);
            item.EnabledChanged += (sender, e) => InvalidateOptionsMenu();
            InvalidateOptionsMenu();
        }

        /// <summary>
        /// Receives the parameter the screen was opened with (NavigateToRoot with a parameter, or the payload of
        /// StartActivityForResultAsync) when it first resumes. Screens may also declare a public OnNavigateTo(object)
        /// without override; that one is called too.
        /// </summary>
        public virtual void OnNavigateTo(object navParam)
        {
        }

        /// <summary>
        /// Starts the activity with the payload as its navigation parameter; completes when it finishes.
        /// </summary>
        public Task<ActivityResult> StartActivityForResultAsync(Intent intent, object payload)
        {
            var requestCode = ++_lastRequestCode;
            var completion = new TaskCompletionSource<ActivityResult>();
            _pendingResults[requestCode] = completion;
            NavigationService.PutParameter(intent, payload);
            StartActivityForResult(intent, requestCode);
            return completion.Task;
        }

        #endregion

        #region Content and drawer

        public override void SetContentView(int layoutResID)
        {
            SetContentView(LayoutInflater.Inflate(layoutResID, null));
        }

        /// <summary>
        /// With ShowNavigationMenu, the content goes below the (hidden) drawer panel of the app's navigation menu.
        /// </summary>
        public override void SetContentView(View view)
        {
            var menu = ShowNavigationMenu ? Resolver.Resolve<INavigationService>().AppNavigationMenu : null;
            if (menu == null)
            {
                base.SetContentView(view);
                return;
            }
            var frame = new LinearLayout(this) { Orientation = Orientation.Vertical };
            _drawer = menu.CreateDrawer(this);
            frame.AddView(_drawer);
            frame.AddView(view);
            base.SetContentView(frame);
            InvalidateOptionsMenu();
        }

        #endregion

        #region Options menu

        /// <summary>
        /// Adds the drawer toggle and the action items to what the subclass added.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            _shownItems.Clear();
            _drawerToggle = null;
            if (_drawer != null)
            {
                _drawerToggle = menu.Add(UmaStrings.Menu);
                _drawerToggle.SetShowAsAction(ShowAsAction.Always);
            }
            foreach (var item in _actionMenuItems)
            {
                _shownItems[menu.Add(item)] = item;
            }
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item == _drawerToggle)
            {
                _drawer.Visibility = _drawer.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
                return true;
            }
            if (_shownItems.TryGetValue(item, out var actionItem))
            {
                actionItem.OnSelected?.Invoke(actionItem, item);
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        #endregion

        #region Lifecycle

        /// <summary>
        /// Hands over a waiting navigation parameter through the most derived public OnNavigateTo(object), which may
        /// hide the virtual one.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (NavigationService.TryTakeParameter(Intent, out var navParam))
            {
                GetType().GetMethod(nameof(OnNavigateTo), new[] { typeof(object) }).Invoke(this, new[] { navParam });
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (_pendingResults.Remove(requestCode, out var completion))
            {
                completion.SetResult(new ActivityResult(resultCode, data));
            }
        }

        #endregion
    }
}
