// Stand-in for Android.Content.Res.Resources (Android host API)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Graphics;
using Android.Util;
using IOPath = System.IO.Path;

namespace Android.Content.Res
{
    /// <summary>
    /// The app's resources: ids from its Resource class (read once by reflection), files from the
    /// Resources folder next to the app assembly, and a phone-sized display.
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        private readonly Assembly _app;
        private readonly Type _resourceClass;
        private Dictionary<int, (string Type, string Name)> _names;
        private Dictionary<(string Type, string Name), int> _ids;
        private int? _applicationIcon;

        internal Resources(Assembly app)
        {
            _app = app;
            _resourceClass = app?.GetTypes().FirstOrDefault(t => t.Name == "Resource" && !t.IsNested);
            Directory = app == null ? null : IOPath.Combine(IOPath.GetDirectoryName(app.Location), "Resources");
        }

        /// <summary>
        /// System resources: the display only, no app.
        /// </summary>
        public static Resources System { get; } = new Resources(null);

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        /// <summary>
        /// The folder holding layout/, raw/, values/ …
        /// </summary>
        internal string Directory { get; }

        internal string PackageName => _resourceClass?.Namespace ?? "android";

        internal string VersionName
        {
            get
            {
                var info = _app?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
                return info?.Split('+')[0] ?? _app?.GetName().Version?.ToString(3) ?? "1.0";
            }
        }

        /// <summary>
        /// The drawable of the [Application]'s Icon, 0 if none (looked up once).
        /// </summary>
        internal int ApplicationIcon
        {
            get
            {
                if (_applicationIcon == null)
                {
                    var icon = _app?.GetTypes().Select(t => t.GetCustomAttribute<App.ApplicationAttribute>()).FirstOrDefault(a => a != null)?.Icon;
                    _applicationIcon = icon == null ? 0 : GetIdentifier(icon.TrimStart('@'), null, null);
                }
                return _applicationIcon.Value;
            }
        }

        /// <summary>
        /// The id of a resource by name ("name" with defType, or "type/name"), 0 if unknown.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            name = name.Substring(name.IndexOf(':') + 1);
            var slash = name.IndexOf('/');
            if (slash >= 0)
            {
                defType = name.Substring(0, slash);
                name = name.Substring(slash + 1);
            }
            Index();
            return _ids.TryGetValue((defType?.ToLowerInvariant(), name), out var id) ? id : 0;
        }

        public string GetResourceEntryName(int resid) => Find(resid).Name;

        /// <summary>
        /// A colour from values/colors.xml, by the name of its Resource.Color constant.
        /// </summary>
        public Color GetColor(int id)
        {
            var name = GetResourceEntryName(id);
            var colors = XDocument.Load(IOPath.Combine(Directory, "values", "colors.xml"));
            var value = colors.Root.Elements("color").First(e => (string)e.Attribute("name") == name).Value.Trim();
            return Color.ParseColor(value);
        }

        /// <summary>
        /// Opens raw/NAME (any extension) for the Resource.Raw constant NAME.
        /// </summary>
        public Stream OpenRawResource(int id) => File.OpenRead(FilePath("raw", id));

        /// <summary>
        /// The file of a resource of the given folder (layout, raw …) named like its constant.
        /// </summary>
        internal string FilePath(string folder, int id)
        {
            var name = GetResourceEntryName(id);
            var dir = IOPath.Combine(Directory, folder);
            return global::System.IO.Directory.GetFiles(dir).FirstOrDefault(f => IOPath.GetFileNameWithoutExtension(f) == name)
                ?? throw new NotFoundException(folder + "/" + name);
        }

        /// <summary>
        /// The entry name of an id, or null if it is not one of the app's.
        /// </summary>
        internal string EntryNameOrNull(int resid)
        {
            Index();
            return _names.TryGetValue(resid, out var entry) ? entry.Name : null;
        }

        private (string Type, string Name) Find(int resid)
        {
            Index();
            return _names.TryGetValue(resid, out var entry) ? entry : throw new NotFoundException("Resource ID #0x" + resid.ToString("x"));
        }

        /// <summary>
        /// Reads the int constants of the Resource class's nested classes once, both ways:
        /// id → (type, name) (the first name of an id wins) and (type, name) → id.
        /// </summary>
        private void Index()
        {
            if (_names != null)
            {
                return;
            }
            var names = new Dictionary<int, (string, string)>();
            var ids = new Dictionary<(string, string), int>();
            foreach (var kind in _resourceClass?.GetNestedTypes() ?? new Type[0])
            {
                var type = kind.Name.ToLowerInvariant();
                foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    var id = (int)field.GetValue(null);
                    names.TryAdd(id, (type, field.Name));
                    ids[(type, field.Name)] = id;
                }
            }
            _ids = ids;
            _names = names;
        }

        /// <summary>
        /// Thrown when a resource id or file does not exist.
        /// </summary>
        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}
