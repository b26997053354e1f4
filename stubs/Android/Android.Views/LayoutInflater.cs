// Stand-in for Android.Views.LayoutInflater (Android host API)
using Android.Content;
using Android.Host;

namespace Android.Views
{
    /// <summary>
    /// Builds views from the app's layout XML (Resources/layout/NAME.xml).
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        private LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        /// <summary>
        /// Inflates the layout; with attachToRoot the view is added to root and root is returned.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = LayoutXml.Inflate(Context, Context.Resources.FilePath("layout", resource), root);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }
    }
}
