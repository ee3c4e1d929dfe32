// Stands in for Xamarin.Android's Android.App.Activity: a screen. The activity host (Android.Host.AppHost) creates it from an
// intent and runs its lifecycle (OnCreate, OnStart, OnResume, OnPause, OnStop, OnDestroy) on the UI thread as it is started,
// covered, uncovered, finished and recreated; it keeps its window, title, options menu, result and permission requests.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    [Register("android/app/Activity", DoNotGenerateAcw = true)]
    public class Activity : ContextThemeWrapper
    {
        internal enum State { New, Created, Started, Resumed, Paused, Stopped, Destroyed }

        internal State state;
        internal Activity ResultTo;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal IMenu Menu;
        Window window;
        string title;
        bool backTracking;

        public Activity() { }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Intent Intent { get; set; }

        public Window Window => window ?? (window = new Window(this, false));

        /// <summary>The title: set by code, else the [Activity(Label)] text.</summary>
        public string Title
        {
            get => title ?? ResourceTable.Resolve(AppHost.ActivityInfo(GetType())?.Label ?? GetType().Name);
            set => title = value;
        }

        public View CurrentFocus => window?.CurrentFocus;

        public bool IsTaskRoot => AppHost.IsTaskRoot(this);

        public bool IsFinishing { get; private set; }

        internal void MarkFinishing() => IsFinishing = true;

        public LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public MenuInflater MenuInflater => new MenuInflater(this);

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);

        public virtual void SetContentView(View view) => Window.SetContentView(view);

        public View FindViewById(int id) => Window.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        // ---- lifecycle ----

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }

        internal void PerformCreate() { state = State.Created; OnCreate(null); }
        internal void PerformStart() { state = State.Started; OnStart(); DispatchFragments(state); }
        internal void PerformResume() { state = State.Resumed; OnResume(); DispatchFragments(state); Window.Decor.DispatchAttach(true); AppHost.BuildMenu(this); }
        internal void PerformPause() { state = State.Paused; DispatchFragments(state); OnPause(); }
        internal void PerformStop() { OnSaveInstanceState(new Bundle()); state = State.Stopped; DispatchFragments(state); OnStop(); }
        internal void PerformDestroy() { state = State.Destroyed; DispatchFragments(state); OnDestroy(); Window.Decor.DispatchAttach(false); }
        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        /// <summary>Moves the activity's fragments along with it (FragmentActivity).</summary>
        internal virtual void DispatchFragments(State to) { }

        // ---- starting and finishing ----

        public override void StartActivity(Intent intent) => StartActivityForResult(intent, -1, null);

        public virtual void StartActivityForResult(Intent intent, int requestCode) => StartActivityForResult(intent, requestCode, null);

        public virtual void StartActivityForResult(Intent intent, int requestCode, Bundle options) => AppHost.StartActivity(this, intent, requestCode);

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            AppHost.Finish(this);
        }

        public void Recreate() => AppHost.Recreate(this);

        public void SetResult([GeneratedEnum] Result resultCode) => SetResult(resultCode, null);

        public void SetResult([GeneratedEnum] Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void OverridePendingTransition(int enterAnim, int exitAnim) { }

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrent) action();
            else new Handler(Looper.MainLooper).Post(action);
        }

        // ---- permissions ----

        public void RequestPermissions(string[] permissions, int requestCode) => AppHost.RequestPermissions(this, permissions, requestCode);

        public bool ShouldShowRequestPermissionRationale(string permission) => AppHost.ShouldShowRationale(this, permission);

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        // ---- options menu ----

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public void InvalidateOptionsMenu() => new Handler(Looper.MainLooper).Post(() => { if (state == State.Resumed) AppHost.BuildMenu(this); });

        // ---- input ----

        public virtual bool DispatchTouchEvent(MotionEvent ev) => Window.SuperDispatchTouchEvent(ev) || OnTouchEvent(ev);

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (e.Action == KeyEventActions.Down) backTracking = false;
            if (Window.SuperDispatchKeyEvent(e)) return true;
            return e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e);
        }

        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode != Keycode.Back) return false;
            backTracking = true;
            return true;
        }

        public virtual bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode != Keycode.Back || !backTracking) return false;
            backTracking = false;
            OnBackPressed();
            return true;
        }

        public virtual void OnBackPressed() => Finish();
    }
}
