// Stands in for the Support library's Android.Support.V4.App.FragmentPagerAdapter and FragmentStatePagerAdapter: pager pages
// that are fragments (GetItem), added to the pager in one transaction; the current page's fragment is the visible one
// (UserVisibleHint true), the others' hint is false.
using System;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Views;

namespace Android.Support.V4.App
{
    public abstract class FragmentPagerAdapter : PagerAdapter
    {
        readonly FragmentManager manager;
        FragmentTransaction transaction;
        Fragment primary;

        protected FragmentPagerAdapter(FragmentManager fm) { manager = fm; }

        protected FragmentPagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            // GetItem is called on every instantiation in this stub, while the real adapter first
            // reuses a fragment it finds under this tag and detaches it in DestroyItem rather than
            // removing it.
            var fragment = GetItem(position);
            if (fragment != primary) fragment.UserVisibleHint = false;
            (transaction ?? (transaction = manager.BeginTransaction())).Add(container, fragment, "android:switcher:" + container.Id + ":" + position);
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
            => (transaction ?? (transaction = manager.BeginTransaction())).Remove((Fragment)@object);

        public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            var fragment = @object as Fragment;
            if (fragment == primary) return;
            if (primary != null) primary.UserVisibleHint = false;
            if (fragment != null) fragment.UserVisibleHint = true;
            primary = fragment;
        }

        public override void FinishUpdate(ViewGroup container)
        {
            transaction?.CommitNowAllowingStateLoss();
            transaction = null;
        }

        public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }

    public abstract class FragmentStatePagerAdapter : FragmentPagerAdapter
    {
        protected FragmentStatePagerAdapter(FragmentManager fm) : base(fm) { }

        protected FragmentStatePagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
