/*
 * Base fragment that inflates its layout from the subclass's ContentViewAttribute, binds its
 * fields to that view, and caches it. Later OnCreateView calls reuse the cached view instead of
 * inflating again. The remaining members are empty hooks with default results.
 */
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Helper.Mobile.ViewBind;
using System.Reflection;

namespace Helper.Mobile.Android.App
{
    public class BaseFragment : Fragment
    {
        private View _mainView;
        public sealed override View OnCreateView(LayoutInflater inflater, ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            // Inflation and binding happen once per fragment instance; later calls reuse the
            // cached view and its bound fields.
            if (_mainView == null)
            {
                var contentViewAttr = this.GetType().GetCustomAttribute<ContentViewAttribute>();
                // A subclass without the attribute returns a null view, meaning a fragment with no
                // UI.
                if (contentViewAttr != null)
                {
                    _mainView = inflater.Inflate(contentViewAttr.LayoutId, container, false);
                    ViewBinder.Bind(this, _mainView);
                }
            }
            if (_mainView != null)
            {
                // A reused view may still be attached to the previous container; detaching it lets
                // the framework add it to the new one.
                var parent = _mainView.Parent as ViewGroup;
                if (parent != null)
                    parent.RemoveView(_mainView);
            }
            // Set even when no view was produced.
            this.IsViewCreated = true;
            return _mainView;
        }
        protected bool IsViewCreated { get; private set; }

        public virtual string Title { get; set; }
        internal virtual void OnUserTokenChanged()
        {
        }
        public virtual void DispatchTouch(MotionEvent e)
        {
        }
        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            return false;
        }
    }
}
