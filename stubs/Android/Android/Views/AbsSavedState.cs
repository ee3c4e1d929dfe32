// Stands in for Android.Views.AbsSavedState: the parcelable state a view saves (the base of View.BaseSavedState).
using System;
using Android.OS;
using Android.Runtime;

namespace Android.Views
{
    public abstract class AbsSavedState : Java.Lang.Object, IParcelable
    {
        public static readonly AbsSavedState EmptyState = new Empty();

        protected AbsSavedState(IParcelable superState) { SuperState = superState; }

        /// <summary>
        /// Ignores the parcel, so SuperState stays null; Android reads the super state back from
        /// the parcel.
        /// </summary>
        protected AbsSavedState(Parcel source) { }

        protected AbsSavedState(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        AbsSavedState() { }

        public IParcelable SuperState { get; }

        public int DescribeContents() => 0;

        public virtual void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags) { }

        sealed class Empty : AbsSavedState { }
    }
}
