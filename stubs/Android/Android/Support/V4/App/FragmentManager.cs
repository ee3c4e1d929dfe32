// Stands in for the Support library's Android.Support.V4.App.FragmentManager and FragmentTransaction: the fragments of an
// activity. A committed transaction runs after the current message (or at once with ExecutePendingTransactions); an added
// fragment is brought to the activity's state, its view put into its container.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    public class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity activity;
        readonly List<Fragment> added = new List<Fragment>();
        readonly List<FragmentTransaction> pending = new List<FragmentTransaction>();

        internal FragmentManager(FragmentActivity activity) { this.activity = activity; }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public bool ExecutePendingTransactions()
        {
            var any = pending.Count > 0;
            while (pending.Count > 0)
            {
                var t = pending[0];
                pending.RemoveAt(0);
                Execute(t);
            }
            return any;
        }

        internal void Enqueue(FragmentTransaction t)
        {
            pending.Add(t);
            new Handler(Looper.MainLooper).Post(() => ExecutePendingTransactions());
        }

        internal void Execute(FragmentTransaction t)
        {
            pending.Remove(t);
            foreach (var (op, fragment, container, tag) in t.Ops)
            {
                if (op == "remove" || op == "replace")
                {
                    foreach (var f in op == "remove" ? new List<Fragment> { fragment } : added.Where(f => f.container == container && container != null).ToList())
                    {
                        if (!added.Remove(f)) continue;
                        f.MoveTo(Fragment.Initial);
                        f.Activity = null;
                    }
                    if (op == "remove") continue;
                }
                // Adding a fragment that is already added is skipped quietly in this stub, unlike
                // the real FragmentManager, which throws IllegalStateException.
                if (added.Contains(fragment)) continue;
                fragment.Activity = activity;
                fragment.FragmentManager = this;
                fragment.Tag = tag;
                fragment.container = container;
                added.Add(fragment);
                fragment.MoveTo(StateFor(activity.state));
            }
        }

        internal static int StateFor(Android.App.Activity.State s)
        {
            switch (s)
            {
                case Android.App.Activity.State.Created: return Fragment.ActivityCreated;
                case Android.App.Activity.State.Started: case Android.App.Activity.State.Paused: return Fragment.Started;
                case Android.App.Activity.State.Resumed: return Fragment.Resumed;
                case Android.App.Activity.State.Stopped: return Fragment.ActivityCreated;
                default: return Fragment.Initial;
            }
        }

        internal void MoveAll(int target)
        {
            foreach (var f in added.ToList()) f.MoveTo(target);
        }

        /// <summary>
        /// An unknown container id throws as soon as Add or Replace is called in this stub, while
        /// the real library throws only when the transaction runs and the fragment's view is
        /// created.
        /// </summary>
        internal ViewGroup Container(int id) => activity.FindViewById(id) as ViewGroup ?? throw new ArgumentException("No view found for id 0x" + id.ToString("x") + " (" + ResourceTable.IdName(id) + ") for fragment");
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        internal readonly List<(string op, Fragment fragment, ViewGroup container, string tag)> Ops = new List<(string, Fragment, ViewGroup, string)>();
        bool committed;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op("add", fragment, manager.Container(containerViewId), tag);

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);

        public FragmentTransaction Add(Fragment fragment, string tag) => Op("add", fragment, null, tag);

        internal FragmentTransaction Add(ViewGroup container, Fragment fragment, string tag) => Op("add", fragment, container, tag);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Op("replace", fragment, manager.Container(containerViewId), null);

        public FragmentTransaction Remove(Fragment fragment) => Op("remove", fragment, null, null);

        FragmentTransaction Op(string op, Fragment fragment, ViewGroup container, string tag)
        {
            Ops.Add((op, fragment, container, tag));
            return this;
        }

        public int Commit()
        {
            if (committed) throw new InvalidOperationException("commit already called");
            committed = true;
            manager.Enqueue(this);
            // Always 0 in this stub, while the real commit returns the back stack entry's index,
            // or a negative number when the transaction was not added to the back stack.
            return 0;
        }

        public int CommitAllowingStateLoss() => Commit();

        public void CommitNow()
        {
            committed = true;
            manager.Execute(this);
        }

        public void CommitNowAllowingStateLoss() => CommitNow();
    }
}
