// Stands in for the Support library's Android.Support.V4.App.Fragment: a part of an activity's screen with its own lifecycle,
// moved along by its FragmentManager (created, view made and put in its container, started, resumed, and back down).
using System;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
    public class Fragment : Java.Lang.Object
    {
        internal const int Initial = 0, Created = 1, ActivityCreated = 2, Started = 3, Resumed = 4;
        internal int state;
        internal ViewGroup container;

        public Fragment() { }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public Resources Resources => Activity?.Resources ?? throw new InvalidOperationException("Fragment " + this + " not attached to Activity");
        public FragmentManager FragmentManager { get; internal set; }
        public Bundle Arguments { get; set; }
        public Android.Views.View View { get; private set; }
        public string Tag { get; internal set; }
        public int Id => container?.Id ?? 0;
        public bool IsAdded => Activity != null && state > Initial;
        public virtual bool UserVisibleHint { get; set; } = true;

        /// <summary>
        /// None of these overrides have to call the base method in this stub, while the real
        /// Fragment throws SuperNotCalledException when an override of a lifecycle callback such as
        /// OnAttach, OnCreate, OnStart or OnDestroy skips it.
        /// </summary>
        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(Android.Views.View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

        /// <summary>
        /// With no Activity attached this fails with a NullReferenceException in this stub, where
        /// the real Fragment throws IllegalStateException for a fragment not attached to an
        /// activity.
        /// </summary>
        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        public void StartActivityForResult(Intent intent, int requestCode) => Activity.StartActivityForResult(intent, requestCode);

        /// <summary>Made before the view, for a dialog fragment's dialog.</summary>
        internal virtual void BeforeCreateView() { }

        /// <summary>Moves the fragment up or down its lifecycle to a state.</summary>
        internal void MoveTo(int target)
        {
            while (state < target)
            {
                switch (state)
                {
                    case Initial:
                        state = Created;
                        OnAttach(Activity);
                        // Saved state is always null here, while the real Fragment passes the
                        // bundle saved before the activity was re-created to OnCreate,
                        // OnCreateView, OnViewCreated and OnActivityCreated.
                        OnCreate(null);
                        break;
                    case Created:
                        state = ActivityCreated;
                        BeforeCreateView();
                        View = OnCreateView(LayoutInflater.From(Activity), container, null);
                        if (View != null)
                        {
                            if (container != null) container.AddView(View);
                            OnViewCreated(View, null);
                        }
                        OnActivityCreated(null);
                        break;
                    case ActivityCreated:
                        state = Started;
                        OnStart();
                        break;
                    case Started:
                        state = Resumed;
                        OnResume();
                        break;
                }
            }
            while (state > target)
            {
                switch (state)
                {
                    case Resumed: state = Started; OnPause(); break;
                    case Started: state = ActivityCreated; OnStop(); break;
                    case ActivityCreated:
                        state = Created;
                        OnDestroyView();
                        if (View?.Parent is ViewGroup parent) parent.RemoveView(View);
                        View = null;
                        break;
                    case Created:
                        state = Initial;
                        OnDestroy();
                        OnDetach();
                        break;
                }
            }
        }
    }
}
