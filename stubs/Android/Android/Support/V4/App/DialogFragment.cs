// Stands in for the Support library's Android.Support.V4.App.DialogFragment: a fragment shown in a dialog of its own. Its view
// becomes the dialog's content; the dialog shows while the fragment is started and removes the fragment when dismissed.
using System;
using Android.OS;
using Android.Runtime;

namespace Android.Support.V4.App
{
    public class DialogFragment : Fragment
    {
        public const int StyleNormal = 0;
        int theme;

        public DialogFragment() { }

        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Android.App.Dialog Dialog { get; private set; }

        public bool Cancelable { get; set; } = true;

        public void SetStyle(int style, int theme) => this.theme = theme;

        internal override void BeforeCreateView()
        {
            Dialog = new Android.App.Dialog(Activity, theme);
            Dialog.DismissEvent += (s, e) => { if (IsAdded) FragmentManager.BeginTransaction().Remove(this).CommitAllowingStateLoss(); };
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            if (View != null) Dialog.SetContentView(View);
            Dialog.SetCancelable(Cancelable);
        }

        public override void OnStart()
        {
            base.OnStart();
            Dialog?.Show();
        }

        public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();

        public virtual int Show(FragmentTransaction transaction, string tag) => transaction.Add(this, tag).Commit();

        public virtual void Dismiss()
        {
            if (Dialog != null && Dialog.IsShowing) Dialog.Dismiss();
            else if (IsAdded) FragmentManager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }
    }
}
