// Stand-in for Android.Views.Animations.Animation (Android host API)
using System;

namespace Android.Views.Animations
{
    /// <summary>
    /// A view animation; it ends as soon as it starts (AnimationStart then AnimationEnd).
    /// </summary>
    public abstract class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }

        public bool FillAfter { get; set; }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        public event EventHandler<AnimationRepeatEventArgs> AnimationRepeat;

        internal void Run()
        {
            AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        }

        /// <summary>
        /// Arguments of AnimationStart.
        /// </summary>
        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; }
        }

        /// <summary>
        /// Arguments of AnimationEnd.
        /// </summary>
        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; }
        }

        /// <summary>
        /// Arguments of AnimationRepeat.
        /// </summary>
        public class AnimationRepeatEventArgs : EventArgs
        {
            public AnimationRepeatEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; }
        }
    }
}
