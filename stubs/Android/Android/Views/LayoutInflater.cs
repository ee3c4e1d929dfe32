// Stands in for Android.Views.LayoutInflater: builds a view tree from the app's layout file Resources/layout/<name>.axml. An
// element names a view class: a framework one by its simple name (TextView, WebView, View) or its Java name
// (android.support.v7.widget.RecyclerView), the app's and the SDKs' views by their lower-cased C# namespace and class
// (helper.mobile.android.app.widget.ItemBar, com.amap.api.maps.MapView). Each view is made through its (Context, IAttributeSet)
// constructor, so it reads its own attributes; <merge> and <include> work as on Android.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Host;
using Android.Util;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();

        protected LayoutInflater(Context context) { Context = context; }

        /// <summary>
        /// A new inflater is made on every call, where Android gets the inflater from the context's
        /// system service.
        /// </summary>
        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public Context Context { get; }

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var name = ResourceTable.Name(resource);
            var file = name == null ? null : ResourceTable.File("layout", name.Value.name);
            if (file == null) throw new Resources.NotFoundException(resource);
            // Reads the layout's plain XML file, where Android reads compiled binary XML from the
            // package.
            var element = XDocument.Load(file).Root;
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                InflateChildren(element, root);
                return root;
            }
            var attrs = new AttributeSet(element);
            var view = Create(element, attrs);
            ViewGroup.LayoutParams lp = null;
            if (root != null)
            {
                lp = root.GenerateLayoutParams(attrs);
                if (!attachToRoot) view.LayoutParameters = lp;
            }
            InflateChildren(element, view as ViewGroup);
            if (root != null && attachToRoot)
            {
                root.AddView(view, lp);
                return root;
            }
            return view;
        }

        void InflateChildren(XElement element, ViewGroup parent)
        {
            foreach (var child in element.Elements())
            {
                var attrs = new AttributeSet(child);
                switch (child.Name.LocalName)
                {
                    // <requestFocus> is skipped, where Android gives the parent focus. <tag> and
                    // <blink>, which Android also handles, fall through to Create, find no view
                    // class and throw.
                    case "requestFocus":
                        continue;
                    case "include":
                        Include(attrs, parent);
                        continue;
                }
                if (parent == null) throw new InflateException($"<{child.Name.LocalName}> inside a view that is no ViewGroup");
                var view = Create(child, attrs);
                var lp = parent.GenerateLayoutParams(attrs);
                InflateChildren(child, view as ViewGroup);
                parent.AddView(view, lp);
            }
        }

        void Include(AttributeSet attrs, ViewGroup parent)
        {
            var r = ResourceTable.Reference(attrs.Plain("layout")) ?? throw new InflateException("<include /> needs a layout");
            var id = ResourceTable.Id("layout", r.name);
            var before = parent.ChildCount;
            Inflate(id, parent, true);
            var file = ResourceTable.File("layout", r.name);
            if (XDocument.Load(file).Root.Name.LocalName == "merge") return;
            var view = parent.GetChildAt(before);
            var includeId = attrs.IdAttributeResourceValue(View.NoId);
            if (includeId != View.NoId) view.Id = includeId;
            if (attrs.Android("layout_width") != null && attrs.Android("layout_height") != null) view.LayoutParameters = parent.GenerateLayoutParams(attrs);
            if (attrs.Android("visibility") is string v) view.Visibility = v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
        }

        View Create(XElement element, AttributeSet attrs)
        {
            var name = element.Name.LocalName == "view" ? attrs.Plain("class") : element.Name.LocalName;
            var type = Find(name) ?? throw new InflateException("Binary XML: Error inflating class " + name);
            var ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
            try
            {
                if (ctor != null) return (View)ctor.Invoke(new object[] { Context, attrs });
                // Android needs the (Context, AttributeSet) constructor and fails without one.
                // This falls back to a (Context) constructor, so the element's attributes go
                // unread.
                return (View)Activator.CreateInstance(type, Context);
            }
            catch (TargetInvocationException e)
            {
                throw new InflateException("Binary XML: Error inflating class " + name, e.InnerException);
            }
        }

        static Type Find(string name)
        {
            lock (types)
            {
                for (int pass = 0; pass < 2; pass++)
                {
                    if (name.Contains('.'))
                    {
                        if (types.TryGetValue(name.ToLowerInvariant(), out var t)) return t;
                    }
                    else
                        foreach (var prefix in new[] { "android.widget.", "android.webkit.", "android.view." })
                            if (types.TryGetValue(prefix + name.ToLowerInvariant(), out var t)) return t;
                    if (pass == 0) Scan();
                }
                return null;
            }
        }

        static void Scan()
        {
            var mono = typeof(View).Assembly;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic || !scanned.Add(asm)) continue;
                if (asm != mono && !asm.GetReferencedAssemblies().Any(n => n.Name == mono.GetName().Name)) continue;
                Type[] all;
                try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
                foreach (var t in all)
                {
                    if (t.IsAbstract || t.IsNested || !typeof(View).IsAssignableFrom(t) || t.Namespace == null) continue;
                    var key = (t.Namespace + "." + t.Name).ToLowerInvariant();
                    types[key] = t;
                    if (t.Namespace == "Android.Views") types["android.view." + t.Name.ToLowerInvariant()] = t;
                }
            }
        }
    }

    public class InflateException : Exception
    {
        public InflateException(string message, Exception inner = null) : base(message, inner) { }
    }
}
