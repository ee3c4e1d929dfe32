/*
 * Turns the two Java listener callbacks into .NET events. A registered Java implementor object
 * receives each callback and raises its matching handler field, passing an EventArgs that carries
 * the callback's two arguments unchanged. The event accessors on PoiSearch create one such
 * implementor, hand it to SetOnPoiSearchListener, and then attach or detach delegates on its
 * fields.
 */
using System;
using Android.Runtime;

namespace Com.Amap.Api.Services.Poisearch {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch']/interface[@name='PoiSearch.OnPoiSearchListener']"
	public partial class PoiSearch {
		/// <summary>
		/// Holds the item and int passed to onPoiItemSearched; P0 and P1 return them exactly as
		/// received.
		/// </summary>
		public class PoiItemSearchedEventArgs : global::System.EventArgs {
			private global::Com.Amap.Api.Services.Core.PoiItem p0;
			private int p1;

			public PoiItemSearchedEventArgs (global::Com.Amap.Api.Services.Core.PoiItem p0, int p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}

			public global::Com.Amap.Api.Services.Core.PoiItem P0 {
				get { return p0; }
			}
			public int P1 {
				get { return p1; }
			}
		}

		public class PoiSearchedEventArgs : global::System.EventArgs {
			private global::Com.Amap.Api.Services.Poisearch.PoiResult p0;
			private int p1;

			public PoiSearchedEventArgs (global::Com.Amap.Api.Services.Poisearch.PoiResult p0, int p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}

			public global::Com.Amap.Api.Services.Poisearch.PoiResult P0 {
				get { return p0; }
			}
			public int P1 {
				get { return p1; }
			}
		}

		[global::Android.Runtime.Register ("mono/com/amap/api/services/poisearch/PoiSearch_OnPoiSearchListenerImplementor")]
		internal sealed class IOnPoiSearchListenerImplementor : global::Java.Lang.Object, IOnPoiSearchListener {
			object sender;

			/// <summary>
			/// Creates the Java peer of the registered implementor class through its no-argument
			/// constructor, then keeps the sender that every raised event reports; PoiSearch passes
			/// itself here.
			/// </summary>
			public IOnPoiSearchListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/amap/api/services/poisearch/PoiSearch_OnPoiSearchListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}

#pragma warning disable 0169
			public EventHandler<PoiItemSearchedEventArgs> OnPoiItemSearchedHandler;
#pragma warning restore 0169

			public void OnPoiItemSearched (global::Com.Amap.Api.Services.Core.PoiItem p0, int p1)
			{
				// Copies the delegate first, so a handler removed between the null check and the
				// call cannot turn into a null invocation.
				var __h = OnPoiItemSearchedHandler;
				if (__h != null)
					__h (sender, new PoiItemSearchedEventArgs (p0, p1));
			}

#pragma warning disable 0169
			public EventHandler<PoiSearchedEventArgs> OnPoiSearchedHandler;
#pragma warning restore 0169

			public void OnPoiSearched (global::Com.Amap.Api.Services.Poisearch.PoiResult p0, int p1)
			{
				var __h = OnPoiSearchedHandler;
				if (__h != null)
					__h (sender, new PoiSearchedEventArgs (p0, p1));
			}

			/// <summary>
			/// True once neither event has a handler; the event remove accessors use it to decide
			/// when to detach this listener.
			/// </summary>
			internal static bool __IsEmpty (IOnPoiSearchListenerImplementor value)
			{
				return value.OnPoiItemSearchedHandler == null && value.OnPoiSearchedHandler == null;
			}
		}
	}
}
