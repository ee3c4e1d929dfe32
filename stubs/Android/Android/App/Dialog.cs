// Stands in for Android.App.Dialog: a window over its activity. Show creates it (OnCreate) the first time, starts it and puts it
// on the device's screen (Android.Host.AppHost); Dismiss takes it off. Back goes to its key listener, else cancels it when
// cancelable. A dialog still showing when its activity is destroyed is taken off with it.
using System;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        bool created, backTracking;
        IDialogInterfaceOnKeyListener keyListener;
        Window window;

        public Dialog(Context context) : this(context, 0) { }

        public Dialog(Context context, int themeResId) { Context = context; }

        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; }

        public Activity OwnerActivity => Context as Activity;

        public Window Window => window ?? (window = new Window(Context, true));

        public View CurrentFocus => window?.CurrentFocus;

        public bool IsShowing { get; private set; }

        internal bool Cancelable { get; private set; } = true;

        public event EventHandler DismissEvent;

        public void SetCancelable(bool flag) => Cancelable = flag;

        public void SetOnKeyListener(IDialogInterfaceOnKeyListener onKeyListener) => keyListener = onKeyListener;

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);

        public void SetContentView(View view) => Window.SetContentView(view);

        public View FindViewById(int id) => window?.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }

        public void Show()
        {
            if (IsShowing) return;
            if (!created)
            {
                created = true;
                OnCreate(null);
            }
            OnStart();
            IsShowing = true;
            Window.Decor.DispatchAttach(true);
            AppHost.AddDialog(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            AppHost.RemoveDialog(this);
            Window.Decor.DispatchAttach(false);
            OnStop();
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Cancel() => Dismiss();

        public virtual bool DispatchTouchEvent(MotionEvent ev) => Window.SuperDispatchTouchEvent(ev);

        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (keyListener != null && keyListener.OnKey(this, e.KeyCode, e)) return true;
            if (Window.SuperDispatchKeyEvent(e)) return true;
            if (e.KeyCode != Keycode.Back) return false;
            if (e.Action == KeyEventActions.Down) backTracking = true;
            else if (backTracking)
            {
                backTracking = false;
                OnBackPressed();
            }
            return true;
        }

        public virtual void OnBackPressed()
        {
            if (Cancelable) Cancel();
        }
    }
}
