/*
 * Binds the Java interface com/viewpagerindicator/IconPagerAdapter for C#, giving a page count and
 * an icon resource id for each position, with calls routed through the named invoker type.
 */
namespace Com.Viewpagerindicator {
	/// <java-name>
	/// com/viewpagerindicator/IconPagerAdapter
	/// </java-name>
	[global::Android.Runtime.Register ("com/viewpagerindicator/IconPagerAdapter", "", "Com.Viewpagerindicator.IIconPagerAdapterInvoker")]
	public interface IIconPagerAdapter : global::Android.Runtime.IJavaObject {

		/// <java-name>
		/// getCount
		/// </java-name>
		int Count {
			[global::Android.Runtime.Register ("getCount", "()I", "GetGetCountHandler:Com.Viewpagerindicator.IIconPagerAdapterInvoker, ViewPagerIndicator")]
			get;
		}

		/// <java-name>
		/// getIconResId
		/// </java-name>
		[global::Android.Runtime.Register ("getIconResId", "(I)I", "GetGetIconResId_IHandler:Com.Viewpagerindicator.IIconPagerAdapterInvoker, ViewPagerIndicator")]
		int GetIconResId (int p0);
	}
}
