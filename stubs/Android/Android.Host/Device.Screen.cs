// Part of the Android host stand-in: the device's screen as text and its console
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    public sealed partial class Device
    {
        #region Screen
        /// <summary>
        /// The screen as text: title, action bar, the view tree (views with an id, text, drawn
        /// text, image, check or a coloured shape; '*' marks clickable ones), then dialogs,
        /// the popup menu and the last toast.
        /// </summary>
        public string Screen()
        {
            var text = new StringBuilder();
            var activity = CurrentActivity;
            if (activity == null)
            {
                return "(no activity)" + Environment.NewLine;
            }
            text.AppendLine("== " + activity.Title + " (" + activity.GetType().Name + ") ==");
            var items = activity.OptionsMenu?.Items.Where(i => i.IsVisible).ToList() ?? new List<HostMenuItem>();
            if (items.Count > 0)
            {
                // Items marked IfRoom count as bar items here just like Always, so they are never
                // moved to the overflow for lack of room, unlike Android, which sends IfRoom items
                // to the overflow when the action bar is full.
                var bar = items.Where(i => (i.ShowAsAction & (ShowAsAction.Always | ShowAsAction.IfRoom)) != 0).Select(Label);
                var overflow = items.Where(i => (i.ShowAsAction & (ShowAsAction.Always | ShowAsAction.IfRoom)) == 0).Select(Label).ToList();
                text.AppendLine("[menu] " + string.Join(" | ", bar) + (overflow.Count > 0 ? " | ⋮ " + string.Join(", ", overflow) : ""));
            }
            Print(activity.ContentRoot, 0, text);
            foreach (var dialog in Dialogs)
            {
                text.AppendLine("-- dialog" + (dialog.TitleText == null ? "" : ": " + dialog.TitleText) + " --");
                Print(dialog.ContentRoot, 0, text);
            }
            if (Popup != null)
            {
                text.AppendLine("-- popup --");
                foreach (var item in (Popup.Menu as HostMenu).Items.Where(i => i.IsVisible))
                {
                    text.AppendLine("  > " + Label(item));
                }
            }
            if (LastToast != null)
            {
                text.AppendLine("(toast) " + LastToast);
            }
            return text.ToString();
        }

        private string Label(HostMenuItem item)
        {
            var label = string.IsNullOrEmpty(item.Title) ? "[" + Resources.EntryNameOrNull(item.IconResource) + "]" : item.Title;
            return item.IsEnabled ? label : label + " (off)";
        }

        private void Print(View view, int depth, StringBuilder text)
        {
            if (view.Visibility == ViewStates.Gone)
            {
                return;
            }
            var line = Describe(view);
            if (line != null)
            {
                text.Append(' ', depth * 2).AppendLine(line);
            }
            if (view is ViewGroup group && view.Visibility == ViewStates.Visible)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    Print(group.GetChildAt(i), depth + (line == null ? 0 : 1), text);
                }
            }
        }

        private string Describe(View view)
        {
            var parts = new List<string>();
            var id = view.Id > 0 ? Resources.EntryNameOrNull(view.Id) : null;
            if (id != null)
            {
                parts.Add("#" + id);
            }
            if (view is TextView t && t.Text.Trim().Length > 0)
            {
                parts.Add("\"" + t.Text + "\"");
            }
            else if (view is TextView e && e.Hint != null)
            {
                parts.Add("(hint: " + e.Hint + ")");
            }
            var drawn = DrawnTexts(view);
            if (drawn.Count > 0)
            {
                parts.Add("[drawn: " + string.Join(" | ", drawn) + "]");
            }
            if (view is ImageView image && image.ImageResource != 0)
            {
                parts.Add("[img " + Resources.EntryNameOrNull(image.ImageResource) + "]");
            }
            if (view is TextView withIcon && withIcon.CompoundDrawables.Any(d => d != 0))
            {
                parts.Add("[img " + Resources.EntryNameOrNull(withIcon.CompoundDrawables.First(d => d != 0)) + "]");
            }
            if (view is CompoundButton check)
            {
                parts.Add(check.Checked ? "[x]" : "[ ]");
            }
            if (view is AdapterView list)
            {
                parts.Add("(" + list.Count + " items)");
            }
            if (!(view is TextView) && !(view is ViewGroup) && view.Background is GradientDrawable shape && ((uint)shape.Color >> 24) != 0)
            {
                parts.Add("■" + new Color(shape.Color));
            }
            if (parts.Count == 0)
            {
                return null;
            }
            var name = view.GetType().Name.Split('`')[0];
            return name + (view.Clickable ? "*" : "") + " " + string.Join(" ", parts)
                + (view.Enabled ? "" : " (disabled)") + (view.Visibility == ViewStates.Invisible ? " (invisible)" : "");
        }

        /// <summary>
        /// The texts, circles and arcs the view's own OnDraw draws at its current size.
        /// </summary>
        private static IList<string> DrawnTexts(View view)
        {
            if (view.Width <= 0 || view.Height <= 0)
            {
                return new string[0];
            }
            var canvas = new Canvas(view.Width, view.Height);
            view.DrawSelf(canvas);
            return canvas.DrawnTexts;
        }
        #endregion

        #region Console
        /// <summary>
        /// Shows the screen and runs typed commands until quit or the app closes.
        /// </summary>
        public void Run(TextReader input, TextWriter output)
        {
            output.Write(Screen());
            string line;
            while ((line = input.ReadLine()) != null)
            {
                var (command, rest) = Split(line.Trim());
                var (head, tail) = Split(rest);
                var target = rest.StartsWith("\"") ? head : rest;
                try
                {
                    switch (command)
                    {
                        case "tap": Tap(target); break;
                        case "longtap": LongTap(target); break;
                        case "type": Type(head, tail); break;
                        case "swipe": Swipe(head, tail); break;
                        case "menu": Menu(target); break;
                        case "pick": Pick(target); break;
                        case "back": Back(); break;
                        case "wait": output.WriteLine(Wait() ? "(idle)" : "(still busy)"); break;
                        case "screen": break;
                        case "quit": return;
                        default:
                            output.WriteLine("commands: tap|longtap <id|text>[#N], type <id|text> <text>, swipe <id|text> left|right|up|down, menu <item>, pick <item>, back, wait, screen, quit (quote targets with spaces)");
                            continue;
                    }
                }
                catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is InvalidCastException)
                {
                    output.WriteLine("! " + e.Message);
                    continue;
                }
                output.Write(Screen());
                LastToast = null;
                if (CurrentActivity == null)
                {
                    output.WriteLine("(app closed)");
                    return;
                }
            }
        }

        /// <summary>
        /// The first word (or "quoted words") and the rest; a one-target command may leave its target unquoted.
        /// </summary>
        private static (string Head, string Tail) Split(string text)
        {
            if (text.StartsWith("\""))
            {
                var end = text.IndexOf('"', 1);
                return (text.Substring(1, end - 1), text.Substring(end + 1).Trim());
            }
            var space = text.IndexOf(' ');
            return space < 0 ? (text, "") : (text.Substring(0, space), text.Substring(space + 1).Trim());
        }
        #endregion
    }
}
