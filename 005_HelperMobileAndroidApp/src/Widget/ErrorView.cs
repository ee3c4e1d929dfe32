/*
 * Error panel with an icon, a message and a retry button, inflated from its layout and bound by
 * ViewBinder. The public properties and the RetryClick event forward straight to those child
 * views.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Helper.Mobile.ViewBind;
using Java.Lang;

namespace Helper.Mobile.Android.App.Widget
{
    public class ErrorView : LinearLayout
    {
        [View(Resource.Id.iv_icon)]
        public ImageView Icon { get; private set; }
        [View(Resource.Id.tv_text)]
        public TextView TextView { get; private set; }
        [View(Resource.Id.btn_retry)]
        public Button RetryButton { get; private set; }

        public ErrorView(Context context) : this(context, null)
        {
        }

        public ErrorView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        /// <summary>
        /// Both public constructors end here, so inflation and binding always happen; the style
        /// resource passed to the base is 0.
        /// </summary>
        public ErrorView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr, 0)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.layout_error_view, this);
            ViewBinder.Bind(this);
        }

        /// <summary>
        /// Wraps an existing Java object without inflating or binding, so the child view properties
        /// are not filled in here.
        /// </summary>
        protected ErrorView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string Text
        {
            get { return TextView.Text; }
            set { TextView.Text = value; }
        }

        /// <summary>
        /// Handlers attach to the button's own Click, so removing one needs the same delegate
        /// instance.
        /// </summary>
        public event EventHandler RetryClick
        {
            add { RetryButton.Click += value; }
            remove { RetryButton.Click -= value; }
        }

        public ViewStates RetryButtonVisibility
        {
            get { return RetryButton.Visibility; }
            set { RetryButton.Visibility = value; }
        }

        public ViewStates IconVisibility
        {
            get { return Icon.Visibility; }
            set { Icon.Visibility = value; }
        }
    }
}
