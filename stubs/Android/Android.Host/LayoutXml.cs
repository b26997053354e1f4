// Part of the Android host stand-in: reads layout XML into views
using System;
using System.Globalization;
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
    /// Creates the views of a layout file: elements by short Android widget name or full type
    /// name (.NET or Java style), with id, text, hint, orientation, weightSum, padding,
    /// visibility and the layout_* sizes.
    /// </summary>
    internal static class LayoutXml
    {
        public const string AndroidNs = "http://schemas.android.com/apk/res/android";

        public static View Inflate(Context context, string path, ViewGroup root)
        {
            return Create(context, XDocument.Load(path).Root, root);
        }

        /// <summary>
        /// Pixels for "12dp", "12sp", "12px" or "12"; -1 / -2 for match_parent / wrap_content.
        /// </summary>
        public static int Dimension(Context context, string value)
        {
            if (value == null || value == "wrap_content")
            {
                return ViewGroup.LayoutParams.WrapContent;
            }
            if (value == "match_parent" || value == "fill_parent")
            {
                return ViewGroup.LayoutParams.MatchParent;
            }
            var metrics = (context?.Resources ?? Resources.System).DisplayMetrics;
            var unit = value.EndsWith("dip") ? ComplexUnitType.Dip : value.EndsWith("dp") ? ComplexUnitType.Dip : value.EndsWith("sp") ? ComplexUnitType.Sp : ComplexUnitType.Px;
            var number = float.Parse(value.TrimEnd('d', 'i', 'p', 's', 'x'), CultureInfo.InvariantCulture);
            return (int)TypedValue.ApplyDimension(unit, number, metrics);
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
            var padding = attrs.GetAttributeValue(AndroidNs, "padding");
            if (padding != null)
            {
                var px = Dimension(context, padding);
                view.SetPadding(px, px, px, px);
            }
            switch (attrs.GetAttributeValue(AndroidNs, "visibility"))
            {
                case "invisible": view.Visibility = ViewStates.Invisible; break;
                case "gone": view.Visibility = ViewStates.Gone; break;
            }
            if (view is TextView text)
            {
                text.Text = attrs.GetAttributeValue(AndroidNs, "text") ?? text.Text;
                text.Hint = attrs.GetAttributeValue(AndroidNs, "hint") ?? text.Hint;
            }
            if (view is LinearLayout linear)
            {
                linear.Orientation = attrs.GetAttributeValue(AndroidNs, "orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
                var weightSum = attrs.GetAttributeValue(AndroidNs, "weightSum");
                if (weightSum != null)
                {
                    linear.WeightSum = float.Parse(weightSum, CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// android.widget / android.view for short names; otherwise the .NET type, or the Java
        /// name with each package part capitalised (android.support.v4.view → Android.Support.V4.View).
        /// </summary>
        private static Type ViewType(string name)
        {
            if (!name.Contains('.'))
            {
                return typeof(View).Assembly.GetType("Android.Widget." + name) ?? typeof(View).Assembly.GetType("Android.Views." + name)
                    ?? throw new TypeLoadException("No view type " + name);
            }
            var dotnet = string.Join(".", name.Split('.').Select(p => char.ToUpperInvariant(p[0]) + p.Substring(1)));
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType(dotnet)).FirstOrDefault(t => t != null)
                ?? throw new TypeLoadException("No view type " + name);
        }
    }
}
