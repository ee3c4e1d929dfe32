/*
 * Base for the app's screens. The sealed OnCreate runs in a fixed order: apply the font scale,
 * read the theme's animation resources, bind views, set up the toolbar, and optionally subscribe
 * to the "local.user.token.changed" notification. It then either redirects to login and finishes,
 * or calls OnActivityCreated for subclass setup. Subclasses change this through IsLoginRequired
 * (default true) and IsListenUserStateChanged (default false). The animation ids read from the
 * theme are applied in StartActivityForResult and in Finish. The nested receiver forwards token
 * changes to OnUserTokenChanged, which finishes the screen once the token is invalid.
 */
using System;
using Android.Content.Res;
using Helper.Mobile.ViewBind;
using Helper.Mobile.Message;
using Helper.Mobile.User;
using Android.Content;
using Android.OS;
using Android.App;

namespace Helper.Mobile.Android.App
{
    public class BaseActivity : global::Android.Support.V7.App.AppCompatActivity, Ant.IActivity
    {
        /// <summary>
        /// Attribute arrays passed to ObtainStyledAttributes; each entry's position is the index
        /// GetResourceId reads in SetActivityAnimationStyles (0 open-enter, 1 open-exit, 2
        /// close-enter, 3 close-exit).
        /// </summary>
        private static int[] __WINDOW_ANIMATION_STYLE = new[] { global::Android.Resource.Attribute.WindowAnimationStyle };
        private static int[] __ACTIVITY_ANIMATION_STYLE = new[] {
            global::Android.Resource.Attribute.ActivityOpenEnterAnimation,
            global::Android.Resource.Attribute.ActivityOpenExitAnimation,
            global::Android.Resource.Attribute.ActivityCloseEnterAnimation,
            global::Android.Resource.Attribute.ActivityCloseExitAnimation };

        /// <summary>
        /// Transition animation resource ids read from the theme; 0 when the theme has none, and
        /// OverridePendingTransition treats 0 as no animation.
        /// </summary>
        private int _ActivityOpenInAnimation;
        private int _ActivityOpenExitAnimation;
        private int _ActivityCloseInAnimation;
        private int _ActivityCloseExitAnimation;
        private UserTokenChangedReceiver _UserTokenChagnedReceiver;

        /// <summary>
        /// Null when the bound layout has no view with id toolBar.
        /// </summary>
        protected global::Android.Support.V7.Widget.Toolbar mToolBar { get; private set; }

        protected sealed override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The configuration changes before binding, so resources resolved afterwards use the
            // adjusted font scale.
            this.SetActivityConfiguration();
            this.SetActivityAnimationStyles();
            ViewBinder.Bind(this);
            // FindViewById only finds the toolbar if a content view is set by this point.
            this.mToolBar = FindViewById(Resource.Id.toolBar) as global::Android.Support.V7.Widget.Toolbar;
            if (this.mToolBar != null)
            {
                this.mToolBar.Title = this.Title;
                SetSupportActionBar(this.mToolBar);
                this.mToolBar.NavigationClick += this.OnNavigationClick;
            }
            // The receiver is registered before the login check, so a screen that finishes at once
            // still unbinds it in Finish.
            if (this.IsListenUserStateChanged)
            {
                this._UserTokenChagnedReceiver = new UserTokenChangedReceiver(this);
                LocalNotification.Bind(this._UserTokenChagnedReceiver, new string[]{ "local.user.token.changed" });
            }
            // 检查用户登录状态
            if (this.IsLoginRequired && !UserToken.CurrentToken.IsValid)
            {
                // The current intent goes to LoginActivity, and OnActivityCreated never runs for
                // this instance, so subclass setup done there is skipped.
                LoginActivity.Start(this, this.Intent);
                Finish();
            }
            else
                this.OnActivityCreated(savedInstanceState);
        }

        protected virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }
        /// <summary>
        /// Default action for the toolbar navigation button is closing the screen; subclasses
        /// override it to intercept.
        /// </summary>
        protected virtual void OnNavigationClick(object sender, EventArgs e)
        {
            this.Finish();
        }

        public event EventHandler<Ant.ActivityResultArgs> ActivityResult;

        public Context Context
        {
            get { return this; }
        }

        protected virtual bool IsListenUserStateChanged
        {
            get { return false; }
        }
        protected virtual bool IsLoginRequired
        {
            get { return true; }
        }

        /// <summary>
        /// Plays the theme's open animations after starting the next screen.
        /// </summary>
        public override void StartActivityForResult(Intent intent, int requestCode, Bundle options)
        {
            base.StartActivityForResult(intent, requestCode, options);
            this.OverridePendingTransition(this._ActivityOpenInAnimation, this._ActivityOpenExitAnimation);
        }
        protected override void OnActivityResult(int requestCode, [global::Android.Runtime.GeneratedEnum] global::Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Re-raised after base handling so IActivity listeners can observe results; nothing
            // happens when no handler is attached.
            this.ActivityResult?.Invoke(this, new Ant.ActivityResultArgs(requestCode, resultCode, data));
        }
        public override void Finish()
        {
            // Hides the soft keyboard from the focused view before the window goes away.
            if (CurrentFocus != null)
                AppUtils.HideKeyboard(CurrentFocus);
            if (this._UserTokenChagnedReceiver != null)
                LocalNotification.UnBind(this._UserTokenChagnedReceiver);
            base.Finish();
            // 检查是否需要添加自定义Activity切入动画
            if (!IsTaskRoot)
            {
                // A task's root screen keeps the system close transition; any other screen uses
                // the theme's close animations.
                OverridePendingTransition(this._ActivityCloseInAnimation, this._ActivityCloseExitAnimation);
            }
        }
        public override void SetContentView(int layoutResID)
        {
            base.SetContentView(layoutResID);
        }
        protected override void OnDestroy()
        {
            // Also unbound here, for a screen destroyed without Finish.
            LocalNotification.UnBind(this._UserTokenChagnedReceiver);
            base.OnDestroy();
        }

        private void SetActivityConfiguration()
        {
            Configuration config = this.Resources.Configuration;
            // When AppSettings.FontSize equals Constants.FONT_SIZE_LARGE the scale is 1.0,
            // otherwise 0.85, so 20sp text renders at 17sp.
            config.FontScale = Constants.FONT_SIZE_LARGE.Equals(AppSettings.FontSize) ? 1.0f : 0.85f;
            this.Resources.UpdateConfiguration(config, this.Resources.DisplayMetrics);
        }
        private void SetActivityAnimationStyles()
        {
            // Two-step lookup: first resolve the theme's windowAnimationStyle to a style resource
            // id (0 if absent), then read the four activity animation attributes inside that
            // style; each TypedArray is recycled after reading.
            var arr = this.Theme.ObtainStyledAttributes(__WINDOW_ANIMATION_STYLE);
            var windowAnimationStyle = arr.GetResourceId(0, 0);
            arr.Recycle();
            arr = this.Theme.ObtainStyledAttributes(windowAnimationStyle, __ACTIVITY_ANIMATION_STYLE);
            this._ActivityOpenInAnimation = arr.GetResourceId(0, 0);
            this._ActivityOpenExitAnimation = arr.GetResourceId(1, 0);
            this._ActivityCloseInAnimation = arr.GetResourceId(2, 0);
            this._ActivityCloseExitAnimation = arr.GetResourceId(3, 0);
            arr.Recycle();
        }

        /// <summary>
        /// Only an invalid token closes the screen; a token that changes but stays valid leaves it
        /// open.
        /// </summary>
        protected virtual void OnUserTokenChanged()
        {
            if (!UserToken.CurrentToken.IsValid)
            {
                Console.WriteLine("OnUserTokenChanged --> " + this.GetType().Name + "...................................");
                this.Finish();
            }
        }

        /// <summary>
        /// Holds the activity it was created for and calls it only for the token-change action
        /// string, ignoring any other action.
        /// </summary>
        private sealed class UserTokenChangedReceiver : ILocalNotifyReceiver
        {
            BaseActivity _target;
            public UserTokenChangedReceiver(BaseActivity activity)
            {
                _target = activity;
            }
            public void OnNotifyReceive(string action, NotifyExtra extra)
            {
                if ("local.user.token.changed".Equals(action))
                    _target.OnUserTokenChanged();
            }
        }
    }
}
