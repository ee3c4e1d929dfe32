// Stands in for Xamarin.Android's Java.Interop.EventHelper: one listener implementor per event source, set on the Java side once
// and unset when its last handler is removed.
using System;

namespace Java.Interop
{
    public static class EventHelper
    {
        public static void AddEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor> creator, Action<TInterface> setListener, Action<TImplementor> add)
            where TImplementor : Java.Lang.Object, TInterface
        {
            var impl = implementor?.Target as TImplementor;
            if (impl == null)
            {
                impl = creator();
                implementor = new WeakReference(impl, true);
                setListener(impl);
            }
            add(impl);
        }

        public static void RemoveEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor, bool> empty, Action<TInterface> unsetListener, Action<TImplementor> remove)
            where TImplementor : Java.Lang.Object, TInterface
        {
            var impl = implementor?.Target as TImplementor;
            if (impl == null) return;
            remove(impl);
            if (!empty(impl)) return;
            unsetListener(impl);
            implementor = null;
            impl.Dispose();
        }
    }
}
