// Stands in for the Support library's Android.Support.V4.App.FragmentActivity: an activity whose fragments (its
// SupportFragmentManager's) follow its lifecycle.
using System;
using Android.Runtime;

namespace Android.Support.V4.App
{
    public class FragmentActivity : Android.App.Activity
    {
        FragmentManager fragments;

        public FragmentActivity() { }

        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentManager SupportFragmentManager => fragments ?? (fragments = new FragmentManager(this));

        internal override void DispatchFragments(State to) => fragments?.MoveAll(FragmentManager.StateFor(to));
    }
}
