// Stand-in for Android.Views.Animations.Animation (Android host API)
using System;

namespace Android.Views.Animations
{
    /// <summary>
    /// A view animation; it ends as soon as it starts (AnimationEnd is raised at once).
    /// </summary>
    public abstract class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        internal void Run() => AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));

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
    }
}
