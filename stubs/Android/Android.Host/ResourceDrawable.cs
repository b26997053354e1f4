// Part of the Android host stand-in: a drawable loaded from a drawable resource
using Android.Graphics.Drawables;

namespace Android.Host
{
    /// <summary>
    /// The drawable of a drawable resource id (no pixels are loaded).
    /// </summary>
    public sealed class ResourceDrawable : Drawable
    {
        internal ResourceDrawable(int resourceId)
        {
            ResourceId = resourceId;
        }

        public int ResourceId { get; }
    }
}
