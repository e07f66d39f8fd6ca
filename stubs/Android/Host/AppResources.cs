// Stand-in for Android's resource table (what aapt compiles from Resources/): maps the app's generated
// Resource constants back to names, reads the XML embedded in the app assembly (layouts, menus,
// values/*.xml, the manifest) and answers strings and colours. Art is not drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace StandIn
{
    /// <summary>
    /// The app's resources, loaded once the Device knows the app assembly.
    /// </summary>
    public static class AppResources
    {
        //fields
        private static readonly Dictionary<int, (string Kind, string Name)> byId = new Dictionary<int, (string, string)>();
        private static readonly Dictionary<string, Dictionary<string, int>> byName = new Dictionary<string, Dictionary<string, int>>();
        private static readonly Dictionary<string, string> files = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> colors = new Dictionary<string, string>();

        /// <summary>
        /// Gets the app assembly.
        /// </summary>
        public static Assembly App { get; private set; }

        /// <summary>
        /// Gets the package name from the manifest.
        /// </summary>
        public static string PackageName { get; private set; } = "app";

        /// <summary>
        /// Gets the version name from the manifest.
        /// </summary>
        public static string VersionName { get; private set; } = "1.0";

        /// <summary>
        /// Loads the Resource class and the embedded XML of the app assembly.
        /// </summary>
        public static void Load(Assembly app)
        {
            App = app;
            byId.Clear();
            byName.Clear();
            files.Clear();
            strings.Clear();
            colors.Clear();
            AddConstants(typeof(Android.Resource), "android:");
            var resource = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedTypes().Any(n => n.Name == "Id"));
            if (resource != null)
            {
                AddConstants(resource, string.Empty);
            }
            foreach (var name in app.GetManifestResourceNames())
            {
                var key = name.Replace('\\', '/');
                using (var reader = new StreamReader(app.GetManifestResourceStream(name)))
                {
                    files[key] = reader.ReadToEnd();
                }
            }
            foreach (var file in files.Where(f => f.Key.StartsWith("Resources/values") && f.Key.EndsWith(".xml")))
            {
                ReadValues(XDocument.Parse(file.Value));
            }
            var manifest = files.FirstOrDefault(f => f.Key.EndsWith("AndroidManifest.xml")).Value;
            if (manifest != null)
            {
                var root = XDocument.Parse(manifest).Root;
                PackageName = (string)root.Attribute("package") ?? PackageName;
                VersionName = (string)root.Attribute(XmlAttributes.AndroidNs + "versionName") ?? VersionName;
            }
        }

        private static void AddConstants(Type resource, string prefix)
        {
            foreach (var kind in resource.GetNestedTypes())
            {
                var map = new Dictionary<string, int>();
                byName[prefix + kind.Name] = map;
                foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    int value = (int)field.GetValue(null);
                    map[field.Name] = value;
                    byId[value] = (prefix + kind.Name, field.Name);
                }
            }
        }

        private static void ReadValues(XDocument doc)
        {
            foreach (var e in doc.Root.Elements())
            {
                string name = (string)e.Attribute("name");
                if (name == null)
                {
                    continue;
                }
                switch (e.Name.LocalName)
                {
                    case "string":
                        strings[name] = Unescape(e.Value);
                        break;
                    case "color":
                        colors[name] = e.Value.Trim();
                        break;
                }
            }
        }

        private static string Unescape(string value)
        {
            value = value.Trim();
            if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
            {
                value = value.Substring(1, value.Length - 2);
            }
            return value.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@");
        }

        /// <summary>
        /// Gets the kind ("Id", "Layout", "String", ...) and name of a resource id, or null.
        /// </summary>
        public static (string Kind, string Name)? Describe(int id)
        {
            return byId.TryGetValue(id, out var d) ? d : ((string, string)?)null;
        }

        /// <summary>
        /// Gets the name of a view id ("android:message" for framework ids), or null.
        /// </summary>
        public static string IdName(int id)
        {
            return id != 0 && byId.TryGetValue(id, out var d) && d.Kind.EndsWith("Id") ? (d.Kind.StartsWith("android:") ? "android:" : string.Empty) + d.Name : null;
        }

        /// <summary>
        /// Gets the value of a resource constant by kind and name, or 0.
        /// </summary>
        public static int Lookup(string kind, string name)
        {
            return byName.TryGetValue(kind, out var map) && map.TryGetValue(name, out int v) ? v : 0;
        }

        /// <summary>
        /// Resolves an XML reference such as "@+id/x", "@id/x" or "@android:id/list" to its id.
        /// </summary>
        public static int ResolveId(string reference)
        {
            var m = Regex.Match(reference ?? string.Empty, @"^@\+?(android:)?id/(\w+)$");
            return m.Success ? Lookup((m.Groups[1].Success ? "android:" : string.Empty) + "Id", m.Groups[2].Value) : 0;
        }

        /// <summary>
        /// Resolves an attribute value: "@string/x" to its text, "@color/x" to its colour, literal text as it is.
        /// </summary>
        public static string ResolveText(string value)
        {
            if (value == null)
            {
                return null;
            }
            if (value.StartsWith("@string/"))
            {
                return strings.TryGetValue(value.Substring(8), out var s) ? s : value;
            }
            if (value.StartsWith("@color/"))
            {
                return Color(value.Substring(7));
            }
            return value.StartsWith("\\@") ? value.Substring(1) : value;
        }

        /// <summary>
        /// Gets the XML text of a layout, menu or other file resource by id.
        /// </summary>
        public static string FileXml(int id)
        {
            var d = Describe(id) ?? throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
            string folder = d.Kind == "Animation" ? "anim" : d.Kind.ToLowerInvariant();
            var hit = files.FirstOrDefault(f => Regex.IsMatch(f.Key, "^Resources/" + folder + "(-[^/]*)?/" + Regex.Escape(d.Name) + "\\.xml$"));
            return hit.Value ?? throw new Android.Content.Res.Resources.NotFoundException("No XML for " + d.Kind + "." + d.Name);
        }

        /// <summary>
        /// Gets a string resource by id (a colour resource gives its "#aarrggbb" text, as Android does).
        /// </summary>
        public static string GetString(int id)
        {
            var d = Describe(id) ?? throw new Android.Content.Res.Resources.NotFoundException("String resource ID #0x" + id.ToString("x"));
            if (d.Kind == "Color")
            {
                return Color(d.Name);
            }
            if (d.Kind == "String" && strings.TryGetValue(d.Name, out var s))
            {
                return s;
            }
            if (d.Kind.StartsWith("android:"))
            {
                return d.Name;
            }
            throw new Android.Content.Res.Resources.NotFoundException("String resource ID #0x" + id.ToString("x"));
        }

        /// <summary>
        /// Gets a colour by name as "#aarrggbb".
        /// </summary>
        public static string Color(string name)
        {
            if (!colors.TryGetValue(name, out var value))
            {
                throw new Android.Content.Res.Resources.NotFoundException("Color " + name);
            }
            if (value.StartsWith("@color/"))
            {
                return Color(value.Substring(7));
            }
            string hex = value.TrimStart('#').ToLowerInvariant();
            if (hex.Length == 3 || hex.Length == 4)
            {
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            }
            return "#" + (hex.Length == 6 ? "ff" + hex : hex);
        }

        /// <summary>
        /// Formats a string the Java way ("%1$s", "%s", "%d", "%%").
        /// </summary>
        public static string JavaFormat(string format, object[] args)
        {
            int next = 0;
            return Regex.Replace(format, @"%(?:(\d+)\$)?[-#+ 0,(]*\d*(?:\.\d+)?([sdfx%n])", m =>
            {
                if (m.Groups[2].Value == "%")
                {
                    return "%";
                }
                if (m.Groups[2].Value == "n")
                {
                    return "\n";
                }
                int index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                return index < args.Length ? Convert.ToString(args[index], System.Globalization.CultureInfo.InvariantCulture) : m.Value;
            });
        }
    }
}
