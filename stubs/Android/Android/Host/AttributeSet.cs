// Part of the UI stand-in (Android.Host): the attributes of one layout element, handed to the view's (Context, IAttributeSet)
// constructor; android:x is read by the framework views, app:x (any other namespace) through Resource.Attribute/Styleable.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Util;

namespace Android.Host
{
    internal sealed class AttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly List<XAttribute> attributes;

        internal AttributeSet(XElement element)
        {
            attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
        }

        /// <summary>The value of android:name, or null.</summary>
        internal string Android(string name) => attributes.FirstOrDefault(a => a.Name.Namespace == ResourceTable.AndroidNs && a.Name.LocalName == name)?.Value;

        /// <summary>The value of an app attribute (app:name in any non-android namespace), or null.</summary>
        internal string App(string name) => attributes.FirstOrDefault(a => a.Name.Namespace != ResourceTable.AndroidNs && a.Name.Namespace != XNamespace.None && a.Name.LocalName == name)?.Value;

        /// <summary>A plain attribute (no namespace, such as layout= of include), or null.</summary>
        internal string Plain(string name) => attributes.FirstOrDefault(a => a.Name.Namespace == XNamespace.None && a.Name.LocalName == name)?.Value;

        public int AttributeCount => attributes.Count;
        public string GetAttributeName(int index) => attributes[index].Name.LocalName;
        public string GetAttributeValue(int index) => attributes[index].Value;
        public string GetAttributeValue(string namespaceUri, string name) => attributes.FirstOrDefault(a => a.Name.NamespaceName == (namespaceUri ?? "") && a.Name.LocalName == name)?.Value;

        public int IdAttributeResourceValue(int defaultValue)
        {
            var r = ResourceTable.Reference(Android("id"));
            return r == null ? defaultValue : ResourceTable.Id("id", r.Value.name);
        }
    }
}
