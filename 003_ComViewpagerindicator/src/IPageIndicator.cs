namespace Com.Viewpagerindicator {
	/// <java-name>
	/// com/viewpagerindicator/PageIndicator
	/// </java-name>
	[global::Android.Runtime.Register ("com/viewpagerindicator/PageIndicator", "", "Com.Viewpagerindicator.IPageIndicatorInvoker")]
	public interface IPageIndicator : global::Android.Support.V4.View.ViewPager.IOnPageChangeListener {

		/// <java-name>
		/// notifyDataSetChanged
		/// </java-name>
		[global::Android.Runtime.Register ("notifyDataSetChanged", "()V", "GetNotifyDataSetChangedHandler:Com.Viewpagerindicator.IPageIndicatorInvoker, ViewPagerIndicator")]
		void NotifyDataSetChanged ();

		/// <java-name>
		/// setCurrentItem
		/// </java-name>
		[global::Android.Runtime.Register ("setCurrentItem", "(I)V", "GetSetCurrentItem_IHandler:Com.Viewpagerindicator.IPageIndicatorInvoker, ViewPagerIndicator")]
		void SetCurrentItem (int p0);

		/// <java-name>
		/// setOnPageChangeListener
		/// </java-name>
		[global::Android.Runtime.Register ("setOnPageChangeListener", "(Landroid/support/v4/view/ViewPager$OnPageChangeListener;)V", "GetSetOnPageChangeListener_Landroid_support_v4_view_ViewPager_OnPageChangeListener_Handler:Com.Viewpagerindicator.IPageIndicatorInvoker, ViewPagerIndicator")]
		void SetOnPageChangeListener (global::Android.Support.V4.View.ViewPager.IOnPageChangeListener p0);

		/// <java-name>
		/// setViewPager
		/// </java-name>
		[global::Android.Runtime.Register ("setViewPager", "(Landroid/support/v4/view/ViewPager;)V", "GetSetViewPager_Landroid_support_v4_view_ViewPager_Handler:Com.Viewpagerindicator.IPageIndicatorInvoker, ViewPagerIndicator")]
		void SetViewPager (global::Android.Support.V4.View.ViewPager p0);

		/// <java-name>
		/// setViewPager
		/// </java-name>
		[global::Android.Runtime.Register ("setViewPager", "(Landroid/support/v4/view/ViewPager;I)V", "GetSetViewPager_Landroid_support_v4_view_ViewPager_IHandler:Com.Viewpagerindicator.IPageIndicatorInvoker, ViewPagerIndicator")]
		void SetViewPager (global::Android.Support.V4.View.ViewPager p0, int p1);
	}
}
