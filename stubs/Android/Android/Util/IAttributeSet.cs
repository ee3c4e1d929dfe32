// Stands in for Android.Util.IAttributeSet: the attributes of a layout element, as the layout inflater hands them to a view's
// (Context, IAttributeSet) constructor.
using Android.Runtime;

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
        int IdAttributeResourceValue(int defaultValue);
    }
}
