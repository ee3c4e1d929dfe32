// Part of the UI stand-in (Android.Host): the app's resources as aapt would have compiled them. Ids and names come from the
// app's designer class (found through [assembly: ResourceDesigner(..., IsApplication = true)]), values from
// Resources/values/*.xml, layouts and menus from their files, all in the Resources folder next to the app's assembly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Host
{
    internal static class ResourceTable
    {
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        static readonly object gate = new object();
        static Type designer;
        static readonly Dictionary<int, (string type, string name)> byId = new Dictionary<int, (string, string)>();
        static readonly Dictionary<string, int> byName = new Dictionary<string, int>();
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static readonly Dictionary<string, Dictionary<string, string>> styles = new Dictionary<string, Dictionary<string, string>>();
        static readonly Dictionary<string, string> styleParents = new Dictionary<string, string>();
        static readonly Dictionary<string, Dictionary<string, int>> enums = new Dictionary<string, Dictionary<string, int>>();
        static readonly Dictionary<int, string> androidAttrs = new Dictionary<int, string>();
        static readonly Dictionary<string, int> androidIds = new Dictionary<string, int>();
        static string dir;

        /// <summary>The Resources folder: the one next to the assembly that holds the designer (or the program).</summary>
        internal static string Dir
        {
            get { Load(); return dir ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"); }
        }

        static void Load()
        {
            lock (gate)
            {
                if (designer != null) return;
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    var a = asm.GetCustomAttributes(typeof(ResourceDesignerAttribute), false).Cast<ResourceDesignerAttribute>().FirstOrDefault(x => x.IsApplication);
                    var t = a == null ? null : asm.GetType(a.FullName);
                    if (t == null) continue;
                    designer = t;
                    dir = Path.Combine(Path.GetDirectoryName(new Uri(asm.CodeBase).LocalPath), "Resources"); // not Location: test runners shadow-copy
                    break;
                }
                if (designer == null) return;
                ResourceIdManager.UpdateIdValues();
                foreach (var nested in designer.GetNestedTypes())
                {
                    var type = TypeName(nested.Name);
                    foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (f.FieldType != typeof(int)) continue;
                        var id = (int)f.GetValue(null);
                        if (type == "styleable") continue;
                        byName[type + "/" + f.Name] = id;
                        if (!byId.ContainsKey(id)) byId[id] = (type, f.Name);
                    }
                }
                foreach (var f in typeof(Android.Resource.Attribute).GetFields(BindingFlags.Public | BindingFlags.Static))
                    androidAttrs[(int)f.GetValue(null)] = char.ToLowerInvariant(f.Name[0]) + f.Name.Substring(1);
                foreach (var f in typeof(Android.Resource.Id).GetFields(BindingFlags.Public | BindingFlags.Static))
                    androidIds[char.ToLowerInvariant(f.Name[0]) + f.Name.Substring(1)] = (int)f.GetValue(null);
                LoadValues();
            }
        }

        static string TypeName(string nested)
        {
            switch (nested)
            {
                case "Attribute": return "attr";
                case "Dimension": return "dimen";
                case "Animation": return "anim";
                case "Boolean": return "bool";
                default: return nested.ToLowerInvariant();
            }
        }

        static void LoadValues()
        {
            // Only the unqualified values folder is read. Qualified folders such as values-night
            // or values-en are ignored, whereas Android chooses among them by the device
            // configuration.
            var folder = Path.Combine(Dir ?? "", "values");
            if (!Directory.Exists(folder)) return;
            foreach (var file in Directory.GetFiles(folder, "*.xml"))
            {
                foreach (var e in XDocument.Load(file).Root.Elements())
                {
                    var name = (string)e.Attribute("name");
                    switch (e.Name.LocalName)
                    {
                        // Only these five value types are kept, and their text is stored exactly
                        // as written. Other kinds such as string-array, plurals or array are
                        // dropped, and string escapes and quoting are not processed, unlike aapt.
                        case "string": case "color": case "dimen": case "integer": case "bool":
                            values[e.Name.LocalName + "/" + name] = e.Value;
                            break;
                        case "style":
                            styles[name] = e.Elements("item").ToDictionary(i => (string)i.Attribute("name"), i => i.Value.Trim());
                            styleParents[name] = (string)e.Attribute("parent") ?? (name.Contains('.') ? name.Substring(0, name.LastIndexOf('.')) : null);
                            break;
                        case "declare-styleable":
                            foreach (var attr in e.Elements("attr")) AddEnums(attr);
                            break;
                        case "attr":
                            AddEnums(e);
                            break;
                    }
                }
            }
        }

        static void AddEnums(XElement attr)
        {
            var items = attr.Elements().Where(x => x.Name.LocalName == "enum" || x.Name.LocalName == "flag").ToList();
            if (items.Count == 0) return;
            enums[(string)attr.Attribute("name")] = items.ToDictionary(x => (string)x.Attribute("name"), x => ParseInt((string)x.Attribute("value")));
        }

        internal static int ParseInt(string s)
        {
            s = s.Trim();
            return s.StartsWith("0x") ? int.Parse(s.Substring(2), NumberStyles.HexNumber) : int.Parse(s, CultureInfo.InvariantCulture);
        }

        internal static Type Designer { get { Load(); return designer; } }

        /// <summary>(type, name) of an app resource id, e.g. ("id", "btn_login"); null for an unknown id.</summary>
        internal static (string type, string name)? Name(int id)
        {
            Load();
            return byId.TryGetValue(id, out var n) ? n : ((string, string)?)null;
        }

        /// <summary>The id of type/name (0 if none); android ids are looked up in Android.Resource.Id.</summary>
        internal static int Id(string type, string name)
        {
            Load();
            if (byName.TryGetValue(type + "/" + name, out var id)) return id;
            return type == "id" && androidIds.TryGetValue(name, out id) ? id : 0;
        }

        internal static string IdName(int id)
        {
            if (id == 0 || id == -1) return null;
            var n = Name(id);
            if (n != null) return n.Value.name;
            Load();
            foreach (var kv in androidIds) if (kv.Value == id) return kv.Key;
            return null;
        }

        internal static string AndroidAttrName(int attrId)
        {
            Load();
            return androidAttrs.TryGetValue(attrId, out var n) ? n : null;
        }

        /// <summary>A reference "@type/name", "@+id/name" or "@android:type/name" as (type, name, isAndroid); null if not one.</summary>
        internal static (string type, string name, bool android)? Reference(string value)
        {
            // Theme references that begin with ? (such as ?attr/name) are not recognised. Resolve
            // therefore passes them through as literal text, whereas Android resolves them against
            // the current theme.
            if (value == null || !value.StartsWith("@") || !value.Contains('/')) return null;
            var s = value.Substring(1).TrimStart('+');
            var android = s.StartsWith("android:");
            if (android) s = s.Substring(8);
            var slash = s.IndexOf('/');
            return (s.Substring(0, slash), s.Substring(slash + 1), android);
        }

        /// <summary>A literal value, or the value a @string/@color/@dimen/... reference points at (followed through aliases).</summary>
        internal static string Resolve(string value)
        {
            for (int i = 0; i < 10; i++)
            {
                var r = Reference(value);
                if (r == null) return value;
                if (r.Value.android) return AndroidValue(r.Value.type, r.Value.name);
                Load();
                if (!values.TryGetValue(r.Value.type + "/" + r.Value.name, out var v)) return null;
                value = v;
            }
            return value;
        }

        /// <summary>The framework's colours, in the stand-in's own shades.</summary>
        static string AndroidValue(string type, string name)
        {
            // Only framework colours are known here, and only the six names below. Any other
            // @android: reference, such as @android:string/ok, gives null, whereas Android
            // resolves every public framework resource.
            if (type != "color") return null;
            switch (name)
            {
                case "transparent": return "#00000000";
                case "holo_blue_bright": return "#ff0080ff";
                case "holo_blue_light": return "#ff4090ff";
                case "holo_green_light": return "#ff40b040";
                case "holo_orange_light": return "#ffff9900";
                case "holo_red_light": return "#ffff3030";
            }
            return null;
        }

        /// <summary>The raw value of a resource id (a string, colour or dimension as written in values/*.xml).</summary>
        internal static string Value(int id)
        {
            var n = Name(id);
            if (n != null) return Resolve("@" + n.Value.type + "/" + n.Value.name);
            foreach (var f in typeof(Android.Resource.Color).GetFields(BindingFlags.Public | BindingFlags.Static))
                if ((int)f.GetValue(null) == id)
                    return AndroidValue("color", string.Concat(f.Name.Select((c, i) => char.IsUpper(c) && i > 0 ? "_" + char.ToLowerInvariant(c) : char.ToLowerInvariant(c).ToString())));
            return null;
        }

        internal static int EnumValue(string attr, string value)
        {
            Load();
            if (enums.TryGetValue(attr, out var map))
            {
                int v = 0;
                foreach (var part in value.Split('|')) if (map.TryGetValue(part.Trim(), out var p)) v |= p; else return ParseInt(value);
                return v;
            }
            return ParseInt(value);
        }

        /// <summary>A style's items, its parents' included (android: prefixes kept as written).</summary>
        internal static Dictionary<string, string> Style(string name)
        {
            Load();
            var result = new Dictionary<string, string>();
            for (int i = 0; name != null && i < 20; i++)
            {
                if (!styles.TryGetValue(name, out var items)) break;
                foreach (var kv in items) if (!result.ContainsKey(kv.Key)) result[kv.Key] = kv.Value;
                styleParents.TryGetValue(name, out name);
            }
            return result;
        }

        internal static string File(string type, string name)
        {
            // As with values, only the unqualified folder is searched, and the first file matching
            // name.* is returned. Alternatives such as layout-land or drawable-hdpi are never
            // chosen the way Android would choose them.
            var folder = Path.Combine(Dir ?? "", type);
            if (!Directory.Exists(folder)) return null;
            return Directory.GetFiles(folder, name + ".*").FirstOrDefault();
        }

        internal static string File(int id)
        {
            var n = Name(id);
            return n == null ? null : File(n.Value.type, n.Value.name);
        }
    }
}
