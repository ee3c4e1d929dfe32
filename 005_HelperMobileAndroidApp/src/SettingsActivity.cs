/*
 * Runs a settings screen of four item bars: on creation it wires their clicks, then fills their
 * labels from the stored font size, the cache size and the cached app version. Clicks are
 * dispatched by view id to an about page, a background cache clear, a font-size dialog or an
 * update check. Work that finishes in a callback or on a background task touches the bars only
 * through RunOnUiThread. The font-size dialog is built on first use, reused afterwards, and
 * dismissed when the activity is destroyed.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.OS;
using Android.Views;

using Helper;
using Helper.Mobile.Message;
using Helper.Mobile.ViewBind;
using Helper.Mobile.Android.App;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.Android.App.Adapter;

namespace Helper.Mobile.Android.App
{
    /// <summary>
    /// 系统设置
    /// </summary>
    [Activity (Label = "设置", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait, LaunchMode = global::Android.Content.PM.LaunchMode.SingleTop)]
    [ContentView (Resource.Layout.activity_settings)]
    public class SettingsActivity : BaseActivity
    {
        /// <summary>
        /// These fields stay null unless the View binding fills them, and BindViewEvents
        /// dereferences every one, so binding must happen before OnActivityCreated runs.
        /// </summary>
        [View (Resource.Id.ib_font_size)] 
        ItemBar mIbFontSize = null;

        [View (Resource.Id.ib_clear_cache)] 
        ItemBar mIbClearCache = null;

        [View (Resource.Id.ib_upgrade)] 
        ItemBar mIbUpgrade = null;

        [View (Resource.Id.ib_about_us)] 
        ItemBar mIbAboutUs = null;

        protected override void OnActivityCreated (Bundle savedInstanceState)
        {
            base.OnActivityCreated (savedInstanceState);

            BindViewEvents ();

            // Only FONT_SIZE_LARGE shows the large label; any other stored value shows the normal
            // one.
            mIbFontSize.ItemText = Constants.FONT_SIZE_LARGE == AppSettings.FontSize ? "大号" : "正常";
            mIbClearCache.ItemText = AppContext.GetCacheSize ();

            InitVersion ();
        }

        private void InitVersion ()
        {
            // A missing cached version, or one whose code is not above the installed code, shows
            // the installed version name. For example, cached code 12 against installed 11 shows
            // the cached name with a badge.
            AppVersion version = AppVersion.GetCacheVersion ();
            if (version == null) {
                mIbUpgrade.ItemText = string.Format ("当前版本：{0}", AppContext.VersionName);
            } else if (version.Code > AppContext.VersionCode) {
                mIbUpgrade.ItemText = string.Format ("有新版本：{0}", version.Name);
                mIbUpgrade.IsShowBadge = true;
            } else {
                mIbUpgrade.ItemText = string.Format ("当前版本：{0}", AppContext.VersionName);
            }
        }

        private void BindViewEvents ()
        {
            mIbAboutUs.Click += OnViewClick;
            mIbClearCache.Click += OnViewClick;
            mIbFontSize.Click += OnViewClick;
            mIbUpgrade.Click += OnViewClick;
        }

        private void OnViewClick (object sender, EventArgs e)
        {
            // All four bars share this handler, so the clicked bar is found by its view id; any
            // other id falls through and does nothing.
            switch (((View)sender).Id) {
                case Resource.Id.ib_about_us:
                    WebActivity.Start (this, Constants.SERVER_BASIC_ABOUT_US, "关于我们");
                    break;

                case Resource.Id.ib_clear_cache:
                    ClearCache ();
                    break;

                case Resource.Id.ib_font_size:
                    SetFontSize ();
                    break;

                case Resource.Id.ib_upgrade:
                    CheckNewVersion ();
                    break;
            }
        }

        private void CheckNewVersion ()
        {
            // The previous label is kept so a failed check, or one that finds no newer version,
            // can put it back.
            var text = mIbUpgrade.ItemText;
            mIbUpgrade.ItemText = "正在检查更新……";

            // The result arrives in a callback, so every change to the views is marshalled onto
            // the UI thread.
            AppVersion.CheckNewVersion (r =>
                RunOnUiThread (() => {
                    if (r.IsSuccess == false) {
                        mIbUpgrade.ItemText = text;
                        Toast.Show (this, r.ErrorMessage);
                    } else {
                        var info = r.ToObject<AppVersion> ();
                        // A null result is treated the same as an equal or lower code. With
                        // installed 11 and server 11 the check reports up to date and clears the
                        // badge.
                        if (info == null || info.Code <= AppContext.VersionCode) {
                            mIbUpgrade.ItemText = text;
                            mIbUpgrade.IsShowBadge = false;
                            Toast.Show (this, "当前已是最新版本");
                        } else {
                            mIbUpgrade.ItemText = string.Format ("有新版本：{0}", info.Name);
                            mIbUpgrade.IsShowBadge = true;
                            LocalNotification.Send ("local.app.newversion", null);
                            var dlg = Dialog.AlertDialog.ShowDialog (this, string.Format ("有新版本更新：{0}", info.Name), true);
                            dlg.ButtonConfirmText = "立即更新";
                            // Confirming only broadcasts the download request, with the version
                            // info under "extra.data"; this activity does not download anything
                            // itself.
                            dlg.ConfirmClick += (a, b) => {
                                LocalNotification.Send ("local.app.download", 
                                    new NotifyExtra { { "extra.data", info } });
                            };
                        }
                    }
                })
            );
        }

        /// <summary>
        /// The dialog is created once, so its CheckedIndexChanged handler is attached a single time
        /// however often the dialog is opened.
        /// </summary>
        private CheckDialog mDialogFontSize = null;

        private void SetFontSize ()
        {
            if (mDialogFontSize == null) {
                mDialogFontSize = new CheckDialog (this);
                mDialogFontSize.Add (new ListItemInfo { Id = 0, Text = "正常" });
                mDialogFontSize.Add (new ListItemInfo { Id = 1, Text = "大号" });
                mDialogFontSize.CheckedIndexChanged += (o, e) => {
                    // Position 0 maps to normal and any other position maps to large, matching the
                    // order in which the two items were added.
                    var fontSize = e.Position == 0 ? Constants.FONT_SIZE_NORMAL : Constants.FONT_SIZE_LARGE;
                    // Picking the size already stored returns here, so it neither writes the
                    // setting nor restarts MainActivity.
                    if (fontSize == AppSettings.FontSize) {
                        return;
                    }

                    AppSettings.FontSize = fontSize;
                    mIbFontSize.ItemText = Constants.FONT_SIZE_LARGE == AppSettings.FontSize ? "大号" : "正常";
                    MainActivity.Start (this, "main.action.restart");
                };
            }

            mDialogFontSize.Show ();
            // The checked item is set after Show, reversing the same mapping so the dialog opens
            // on the stored size; a stored value other than "0" selects 正常, as the label shows.
            mDialogFontSize.CheckedId = Constants.FONT_SIZE_LARGE == AppSettings.FontSize ? 1 : 0;
        }

        private void ClearCache ()
        {
            LoadingDialog dialog = LoadingDialog.ShowDialog (this, "正在清理缓存……", false);

            // The three directories are cleared in order on a background task. The loading dialog
            // is dismissed, and the size re-read, only after all three have returned.
            Task.Factory.StartNew (() => {
                AppContext.ClearTempDir ();
                AppContext.ClearImageCacheDir ();
                AppContext.ClearCacheDir ();

                RunOnUiThread (() => {
                    dialog.Dismiss ();
                    mIbClearCache.ItemText = AppContext.GetCacheSize ();
                    Toast.Show (this, "缓存已清理");
                });
            });
        }

        protected override void OnDestroy ()
        {
            // The dialog exists only if the font-size option was opened, hence the null check
            // before dismissing it.
            if (mDialogFontSize != null) {
                mDialogFontSize.Dismiss ();
            }

            base.OnDestroy ();
        }
    }
}
