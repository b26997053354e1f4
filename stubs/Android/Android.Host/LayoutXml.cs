// Part of the Android host stand-in: reads layout XML into views
using System;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    /// <summary>
    /// Creates the views of a layout file: elements by short Android widget name or full .NET
    /// type name, with android:id, orientation and layout_width / layout_height.
    /// </summary>
    internal static class LayoutXml
    {
        public const string AndroidNs = "http://schemas.android.com/apk/res/android";

        public static View Inflate(Context context, string path, ViewGroup root)
        {
            return Create(context, XDocument.Load(path).Root, root);
        }

        /// <summary>
        /// -1 / -2 for match_parent / wrap_content, the only sizes the layouts use.
        /// </summary>
        public static int Dimension(string value)
        {
            // Any other size, such as a fixed value in dp, throws NotSupportedException here,
            // whereas Android layouts also accept fixed dimensions.
            return value == "match_parent" ? ViewGroup.LayoutParams.MatchParent
                : value == "wrap_content" ? ViewGroup.LayoutParams.WrapContent
                : throw new NotSupportedException("Layout size " + value);
        }

        private static View Create(Context context, XElement element, ViewGroup parent)
        {
            var attrs = new XmlAttributeSet(element);
            var type = ViewType(element.Name.LocalName);
            var view = (View)(type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) }) != null
                ? Activator.CreateInstance(type, context, attrs)
                : Activator.CreateInstance(type, context));
            Apply(context, view, attrs);
            if (parent != null)
            {
                view.LayoutParameters = parent.GenerateLayoutParams(attrs);
            }
            if (view is ViewGroup group)
            {
                foreach (var child in element.Elements())
                {
                    group.AddView(Create(context, child, group));
                }
            }
            return view;
        }

        private static void Apply(Context context, View view, IAttributeSet attrs)
        {
            var id = attrs.GetAttributeValue(AndroidNs, "id");
            if (id != null)
            {
                var name = id.Substring(id.IndexOf('/') + 1);
                view.Id = context.Resources.GetIdentifier(name, "id", null);
                if (view.Id == 0)
                {
                    throw new Resources.NotFoundException("id/" + name + " (no Resource.Id." + name + ")");
                }
            }
            if (view is LinearLayout linear)
            {
                linear.Orientation = attrs.GetAttributeValue(AndroidNs, "orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
            }
        }

        /// <summary>
        /// android.widget / android.view for short names; otherwise the full .NET type name.
        /// </summary>
        private static Type ViewType(string name)
        {
            if (!name.Contains('.'))
            {
                return typeof(View).Assembly.GetType("Android.Widget." + name) ?? typeof(View).Assembly.GetType("Android.Views." + name)
                    ?? throw new TypeLoadException("No view type " + name);
            }
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                ?? throw new TypeLoadException("No view type " + name);
        }
    }
}
