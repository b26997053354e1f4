/*
 * Extension helpers for the Android calendar: convert a platform-neutral color to an Android
 * color, list a ViewGroup's children, measure text width, and run a slide transition. In that
 * transition a bitmap snapshot of the view slides out while the live view, changed by a callback
 * while covered, slides in. Only API levels above Lollipop get the animation; on others the
 * callback simply runs.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Java.Lang;

namespace Weltador.Uma.Controls.Calendar.Android
{
    static public class ExtensionMethods
    {
        static public global::Android.Graphics.Color AsDroidColor(this Utility.UmaColor color)
        {
            // Argb takes alpha first, then red, green and blue.
            return global::Android.Graphics.Color.Argb(color.A, color.R, color.G, color.B);
        }

        static public List<global::Android.Views.View> GetSubViews(this ViewGroup view)
        {
            // Children are copied into a new list in index order; a ViewGroup with no children
            // gives an empty list.
            List<global::Android.Views.View> returnList = new List<global::Android.Views.View>();

            for (int i = 0; i < view.ChildCount; i++)
            {
                returnList.Add(view.GetChildAt(i));
            }

            return returnList;
        }

        static public void ActionBehindSwipeTransition(this ViewGroup view, CalendarControl.SwipeDirection direction, long duration)
        {
            // Without a callback, the view slides but its content is left unchanged.
            view.ActionBehindSwipeTransition(direction, duration, null);
        }

        static public void ActionBehindSwipeTransition(this ViewGroup view, CalendarControl.SwipeDirection direction, long duration, System.Action hiddenAction)
        {
            // The comparison is strictly greater, so Lollipop itself takes the else branch with no
            // animation.
            if (global::Android.OS.Build.VERSION.SdkInt > global::Android.OS.BuildVersionCodes.Lollipop)
            {
                LinearLayout tempView = new LinearLayout(view.Context);
                tempView.LayoutParameters = new LinearLayout.LayoutParams(view.Width, view.Height);
                // The snapshot is the view's current pixels at its current size, so the view must
                // already be laid out with a nonzero width and height.
                using (var bitmap = global::Android.Graphics.Bitmap.CreateBitmap(view.Width, view.Height, global::Android.Graphics.Bitmap.Config.Argb8888))
                using (var canvas = new global::Android.Graphics.Canvas(bitmap))
                {
                    view.Draw(canvas);
                    if (bitmap != null)
                    {
                        using (var drawable = new global::Android.Graphics.Drawables.BitmapDrawable(bitmap))
                        {
                            tempView.Background = drawable;
                        }
                    }
                }

                // The cast throws if the parent is not a ViewGroup.
                var viewParent = (ViewGroup)view.Parent;
                viewParent.AddView(tempView);

                // The snapshot now covers the view, so hiddenAction changes it unseen and the view
                // slides in already showing the new content.
                hiddenAction?.Invoke();

                // For a width of 300 and Left, the snapshot moves from 0 to -300 while the view
                // enters from +300 to 0; Right mirrors both.
                var descendAnimation = direction == CalendarControl.SwipeDirection.Left ?
                   new TranslateAnimation(0f, -view.Width, 0f, 0f) : new TranslateAnimation(0, view.Width, 0f, 0f);

                var ascendAnimation = direction == CalendarControl.SwipeDirection.Left ?
                    new TranslateAnimation(view.Width, 0f, 0f, 0f) : new TranslateAnimation(-view.Width, 0f, 0f, 0f);

                descendAnimation.Duration = duration;
                ascendAnimation.Duration = duration;



                // Only the snapshot's animation removes and disposes it, which is why both
                // animations share one duration.
                descendAnimation.AnimationEnd += (s, e) =>
                {
                    viewParent.RemoveView(tempView);
                    tempView.Dispose();
                };


                tempView.StartAnimation(descendAnimation);
                view.StartAnimation(ascendAnimation);
            }
            else
            {
                hiddenAction?.Invoke();
            }
        }

        static public int GetTextWidthPixel(global::Android.Content.Context context, string text, global::Android.Util.ComplexUnitType complexUnitType, float size)
        {
            TextView tv = new TextView(context)
            {
                Text = text
            };
            tv.SetTextSize(complexUnitType, size);
            // Zero specs mean unspecified mode, so the measured width is the text's unconstrained
            // width in pixels.
            tv.Measure(0, 0);
            return tv.MeasuredWidth;
        }
    }
}
