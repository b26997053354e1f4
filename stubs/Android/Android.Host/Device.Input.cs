// Part of the Android host stand-in: the device's input
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    public sealed partial class Device
    {
        /// <summary>
        /// Number of move events in a swipe.
        /// </summary>
        private const int SwipeMoves = 10;

        #region Finding views
        /// <summary>
        /// A view on the top window (dialog, else activity) by id name (Resource.Id), text,
        /// drawn text, hint, type name, or text containing the key; visible views only. A key
        /// ending in #N (N ≥ 1) takes the N-th view, in tree order, that the rest names that way.
        /// </summary>
        public View Find(string key)
        {
            var hash = key.LastIndexOf('#');
            var nth = hash > 0 && int.TryParse(key.Substring(hash + 1), out var n) && n >= 1 ? n : 0;
            var name = nth > 0 ? key.Substring(0, hash) : key;
            var views = VisibleViews(TopRoot).ToList();
            var id = Resources.GetIdentifier(name, "id", null);
            return new Func<View, bool>[]
            {
                v => id != 0 && v.Id == id,
                v => v is TextView t && t.Text == name,
                v => DrawnTexts(v).Contains(name),
                v => v is TextView t && t.Hint == name,
                v => v.GetType().Name == name,
                v => v is TextView t && t.Text.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0,
            }.Select(matches => views.Where(matches).ToList()).FirstOrDefault(found => found.Count > 0)?.ElementAtOrDefault(Math.Max(nth, 1) - 1)
                ?? throw new ArgumentException("No view '" + key + "' on the screen");
        }

        public T Find<T>(string key) where T : View => (T)Find(key);

        /// <summary>
        /// The visible views of the top window, in tree order.
        /// </summary>
        public IEnumerable<View> Views => VisibleViews(TopRoot);

        private static IEnumerable<View> VisibleViews(View view)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                yield break;
            }
            yield return view;
            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    foreach (var child in VisibleViews(group.GetChildAt(i)))
                    {
                        yield return child;
                    }
                }
            }
        }
        #endregion

        #region Input
        public void Tap(string key) => Tap(Find(key));

        public void Tap(View view) => Touch(view, 0, 0, false);

        public void LongTap(string key) => LongTap(Find(key));

        public void LongTap(View view) => Touch(view, 0, 0, true);

        /// <summary>
        /// Types into a text field (replacing its text).
        /// </summary>
        public void Type(string key, string text) => Type((EditText)Find(key), text);

        public void Type(EditText field, string text)
        {
            field.Text = text;
            Settle();
        }

        public void Swipe(string key, string direction) => Swipe(Find(key), direction);

        /// <summary>
        /// Drags from the view's centre in the direction (left, right, up, down): half the
        /// view's width sideways, one and a half its height up or down (at least 150 px).
        /// </summary>
        public void Swipe(View view, string direction)
        {
            var side = Math.Max(view.Width / 2, 150);
            var upright = Math.Max(view.Height * 3 / 2, 150);
            switch (direction)
            {
                case "left": Touch(view, -side, 0, false); break;
                case "right": Touch(view, side, 0, false); break;
                case "up": Touch(view, 0, -upright, false); break;
                case "down": Touch(view, 0, upright, false); break;
                default: throw new ArgumentException("Swipe left, right, up or down");
            }
        }

        /// <summary>
        /// Picks an action-bar or overflow item of the options menu by title or icon name (or a title containing the key).
        /// </summary>
        public void Menu(string key)
        {
            var activity = CurrentActivity;
            var item = MenuItem(activity.OptionsMenu, key);
            activity.OnOptionsItemSelected(item);
            Settle();
        }

        /// <summary>
        /// Picks a popup-menu item, else taps a dialog's button or item, else a view of the
        /// activity (e.g. a drawer entry) by its text.
        /// </summary>
        public void Pick(string key)
        {
            if (Popup != null)
            {
                Popup.PerformItemClick(MenuItem(Popup.Menu as HostMenu, key));
                Settle();
            }
            else
            {
                Tap(key);
            }
        }

        /// <summary>
        /// Closes the popup, else cancels the top dialog (if cancelable), else presses back on
        /// the current activity.
        /// </summary>
        public void Back()
        {
            if (Popup != null)
            {
                Popup.Dismiss();
            }
            else if (Dialogs.Count > 0)
            {
                if (Dialogs.Last().Cancelable)
                {
                    Dialogs.Last().Cancel();
                }
            }
            else
            {
                CurrentActivity?.OnBackPressed();
            }
            Settle();
        }

        private IMenuItem MenuItem(HostMenu menu, string key)
        {
            var items = menu?.Items.Where(i => i.IsVisible).ToList() ?? new List<HostMenuItem>();
            var item = items.FirstOrDefault(i => i.Title == key || (i.IconResource != 0 && Resources.EntryNameOrNull(i.IconResource) == key))
                ?? items.FirstOrDefault(i => i.Title?.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0)
                ?? throw new ArgumentException("No menu item '" + key + "'");
            if (!item.IsEnabled)
            {
                throw new InvalidOperationException("Menu item '" + key + "' is disabled");
            }
            return item;
        }

        /// <summary>
        /// Down at the view's centre, then (for a drag) moves to (dx, dy), then up; a long
        /// press lets the long-press timeout pass after Down. Events enter at the window root.
        /// </summary>
        private void Touch(View view, int dx, int dy, bool longPress)
        {
            float x = view.Width / 2f, y = view.Height / 2f;
            var root = view;
            while (root.Parent is View parent)
            {
                x += root.Left;
                y += root.Top;
                root = parent;
            }
            root.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, x, y, 0));
            if (longPress)
            {
                PressedView?.OnLongPressTimeout();
            }
            for (var i = 1; (dx != 0 || dy != 0) && i <= SwipeMoves; i++)
            {
                root.DispatchTouchEvent(MotionEvent.Obtain(0, i * 16, MotionEventActions.Move, x + dx * i / SwipeMoves, y + dy * i / SwipeMoves, 0));
            }
            root.DispatchTouchEvent(MotionEvent.Obtain(0, SwipeMoves * 16 + 16, MotionEventActions.Up, x + dx, y + dy, 0));
            Settle();
        }
        #endregion
    }
}
