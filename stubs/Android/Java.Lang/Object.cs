// Stand-in for Java.Lang.Object (Android host API)
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// Base of every host object: disposable once, with its Java class and boxing conversions.
    /// </summary>
    public class Object : IDisposable
    {
        private bool _disposed;

        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
        }

        /// <summary>
        /// The runtime class of this object, for reflection the Java way.
        /// </summary>
        public Class Class => new Class(GetType());

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public static implicit operator Object(bool value) => new Boolean(value);
    }
}
