/*
 * Collects a new user's nickname, gender, birthday and city, posts them to the server, and on
 * success copies them into the current user token and opens MainActivity. The city is first filled
 * from a location lookup. It can then be replaced by a pick from CityActivity, which comes back
 * through OnActivityResult under REQUEST_CITY. The birthday and gender dialogs are built on first
 * tap and reused. Their choices are kept in fields that Submit reads when the form is sent.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Helper.Mobile.Location;
using Helper.Mobile.Android.App.Adapter;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.Region;
using Helper.Mobile.User;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App.User
{
    [Activity(Label = "个人信息", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTask, WindowSoftInputMode = SoftInput.AdjustPan)]
    [ContentView(Resource.Layout.new_user)]
    public class NewUserActivity : BaseActivity
    {
        [View(Resource.Id.new_user_name)]
        EditText mEtNickName;
        [View(Resource.Id.new_user_gender)]
        ItemBar mIbGender;
        [View(Resource.Id.new_user_birthday)]
        ItemBar mIbBirthday;
        [View(Resource.Id.new_user_city)]
        ItemBar mIbCity;
        [View(Resource.Id.new_user_commit)]
        Button mBtnSubmit;
        DateDialog mDialogBirthday;
        CheckDialog mDialogGender;
        /// <summary>
        /// Null means no birthday was picked; Submit sends it as null, and the date dialog then
        /// opens 18 years before today.
        /// </summary>
        DateTime? mBirthday;
        /// <summary>
        /// Stays null until either the location callback or a city pick sets it, so Submit can send
        /// a null city.
        /// </summary>
        string mCity;
        const int REQUEST_CITY = 1;
        /// <summary>
        /// Starts as Man, so the gender bar shows a value before any tap and the gender dialog
        /// opens with it checked.
        /// </summary>
        Genders mGender = Genders.Man;
        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            mEtNickName.Text = UserToken.CurrentToken.NickName;
            mIbGender.ItemText = DataConverter.Text(mGender);
            mIbCity.ItemText = "获取城市……";
            // The city bar gets its click handler only inside this callback, so until a location
            // result arrives, tapping it does nothing and the placeholder text stays.
            LocationManager.Start(r =>
            {
                mIbCity.ItemText = r.CityName;
                mCity = r.CityName;
                mIbCity.Click += (a, b) =>
                {
                    // The located city code goes to CityActivity, and the pick returns under
                    // REQUEST_CITY.
                    CityActivity.Start(this, r.CityCode, REQUEST_CITY);
                };
            });
            BindViewEvents();
        }

        void BindViewEvents()
        {
            mIbBirthday.Click += (a, b) =>
            {
                // Created and wired once; later taps only show it again, and the stored mBirthday
                // carries the choice between opens.
                if (mDialogBirthday == null)
                {
                    mDialogBirthday = new DateDialog(this);
                    mDialogBirthday.DateSet += (o, e) =>
                     {
                         mBirthday = e.DateValue;
                         mIbBirthday.ItemText = e.DateValue.ToString("yyyy-MM-dd");
                     };
                }
                mDialogBirthday.Show();
                // With no earlier pick, the dialog starts at today's date minus 18 years;
                // otherwise it reopens on the chosen birthday.
                mDialogBirthday.DateValue = mBirthday ?? DateTime.Now.Date.AddYears(-18);
            };
            mIbGender.Click += (a, b) =>
            {
                if (mDialogGender == null)
                {
                    mDialogGender = new CheckDialog(this);
                    // The list is captured by the handler below, so args.Position maps back to an
                    // enum value: position 0 gives Man and 1 gives Woman.
                    var list = new System.Collections.Generic.List<ListItemInfo>();
                    list.Add(new ListItemInfo { Id = (int)Genders.Man, Text = DataConverter.Text(Genders.Man) });
                    list.Add(new ListItemInfo { Id = (int)Genders.Woman, Text = DataConverter.Text(Genders.Woman) });
                    mDialogGender.AddRange(list);
                    mDialogGender.CheckedIndexChanged += (o, args) =>
                     {
                         mDialogGender.Dismiss();
                         var item = list[args.Position];
                         mGender = (Genders)item.Id;
                         mIbGender.ItemText = item.Text;
                     };
                    // Set only when the dialog is built; after that the dialog keeps its own
                    // checked item, which the handler keeps in step with mGender.
                    mDialogGender.CheckedId = (int)mGender;
                }
                mDialogGender.Show();
            };
            mBtnSubmit.Click += (a, b) =>
            {
                Submit();
            };
        }
        void Submit()
        {
            // Trimming first means a name of only spaces is treated as blank, and the trimmed form
            // is what gets sent and stored.
            string name = mEtNickName.Text.Trim();
            if (DataValidator.IsNullOrBlank(name))
            {
                Toast.Show(this, "请输入昵称");
                mEtNickName.RequestFocus();
                return;
            }
            if (!DataValidator.IsValidUserName(name))
            {
                Toast.Show(this, "昵称格式不正确");
                return;
            }
            // Dismissed inside the response callback on both the failure and the success path.
            var dialog = LoadingDialog.ShowDialog(this);
            NewUserRequest request = new NewUserRequest(Constants.SERVER_USER_NEWUSER)
            {
                Birthday = mBirthday,
                City = mCity,
                Gender = mGender,
                NickName = name
            };
            request.PostAsync(r =>
            {
                // Everything below touches views, so it is moved onto the UI thread.
                RunOnUiThread(() =>
                {
                    dialog.Dismiss();
                    if (!r.IsSuccess)
                    {
                        Dialog.AlertDialog.ShowDialog(this, r.ErrorMessage, true);
                        return;
                    }
                    // The token changes only after the server accepts the data, so a failed post
                    // leaves the token as it was.
                    UserToken.CurrentToken.Gender = mGender;
                    UserToken.CurrentToken.Birthday = mBirthday;
                    UserToken.CurrentToken.NickName = name;
                    UserToken.CurrentToken.City = mCity;
                    UserToken.CurrentToken.Update();
                    StartActivity(new Intent(this, typeof(MainActivity)));
                    // Finishing removes this form from the back stack after MainActivity starts.
                    Finish();
                });
            });
        }
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled or failed city pick leaves the located city in place.
            if (resultCode != Result.Ok)
            {
                return;
            }
            if (requestCode == REQUEST_CITY)
            {
                // The key must match the one CityActivity sets. A missing extra or a non-City
                // value keeps the current city.
                var city = data.GetParcelableExtra("extra.data") as City;
                if (city == null)
                {
                    return;
                }
                mIbCity.ItemText = city.Name;
                mCity = city.Name;
            }
        }
    }
}
