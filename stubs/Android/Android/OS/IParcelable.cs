// Stands in for Xamarin.Android's Android.OS.IParcelable, IParcelableCreator and ParcelableWriteFlags.
using System;
using Android.Runtime;

namespace Android.OS
{
    [Register("android/os/Parcelable", DoNotGenerateAcw = true)]
    public interface IParcelable : IJavaObject
    {
        int DescribeContents();
        void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags);
    }

    [Register("android/os/Parcelable$Creator", DoNotGenerateAcw = true)]
    public interface IParcelableCreator : IJavaObject
    {
        Java.Lang.Object CreateFromParcel(Parcel source);
        Java.Lang.Object[] NewArray(int size);
    }

    /// <summary>
    /// Has no members here; Xamarin.Android's enum has None and ReturnValue.
    /// </summary>
    [Flags]
    public enum ParcelableWriteFlags
    {
    }
}
