// The location jobs on the device in-process: the fix posted with the push tags of its city and district, the place picker
// searching the AMap stand-in's POI data through 001's PoiSearch, the map of a task, the city picker.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Host;
using Android.Views;
using Android.Widget;
using Com.Amap.Api.Location;
using Com.Amap.Api.Maps;
using Helper.Mobile;
using Helper.Mobile.Android.App;
using Helper.Mobile.Android.App.Tasks;
using Helper.Mobile.Android.App.User;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.Location;
using Helper.Mobile.Tasks;
using Helper.Mobile.User;
using Xunit;
using AppContext = Helper.Mobile.AppContext;
using Task = System.Threading.Tasks.Task;

namespace Helper.Tests
{
    public class LocationTests
    {
        /// <summary>
        /// A fresh device for each test, as xUnit creates a new instance per test.
        /// </summary>
        public LocationTests() => TestDevice.Fresh();

        [Fact]
        public void TheFixOfASignedInUserIsPostedAndTagsThePushClientWithItsCityAndDistrict()
        {
            TestDevice.StartApp();
            // The restart after sign-in makes the next start find a user who is already signed in.
            TestDevice.SignIn("13700090101");
            TestDevice.Restart();
            TestDevice.StartApp();   // the push SDK's client id broadcast starts LocationService
            Assert.True(AppHost.WaitFor(() =>
            {
                var id = AppContext.GetLocalStorage(Constants.KEY_PUSH_CLIENT_ID);
                return TestDevice.Server.Push.Tagged("110000").Contains(id) && TestDevice.Server.Push.Tagged("110105").Contains(id);
            }, 30000));
        }

        [Fact]
        public void AKeywordSearchListsTheMatchingPlacesOfTheCityAndPickingOneReturnsIt()
        {
            TestDevice.StartApp();
            TestDevice.SignIn("13700090102");
            // The add button in the home list's first row opens NewTaskActivity, and its address
            // item opens the place picker.
            AppHost.Tap(AppHost.Find("lv_home#0/btn_add_task"));
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is NewTaskActivity));
            AppHost.Tap(AppHost.Find("tvAddress"));
            // More than one row means places have arrived after the fixed current-position row.
            Assert.True(AppHost.WaitFor(() => Places().Length > 1));
            AppHost.Type(AppHost.Find("mEtKeyword"), "星巴克");
            // The current-position row stays first, and the keyword matches follow it.
            Assert.True(AppHost.WaitFor(() => Places().SequenceEqual(new[] { "当前位置", "星巴克(国贸商城店)", "星巴克(王府井店)", "星巴克(中关村店)" })));
            // Row 2 is the second match, because row 0 is the current-position row. Picking it
            // returns to NewTaskActivity with that place's address.
            AppHost.Tap(AppHost.Find("mRecyclerView#2"));
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is NewTaskActivity));
            Assert.Equal("北京市东城区王府井大街138号", AppHost.Run(() => ((ItemBar)AppHost.Find("tvAddress")).ItemText));
        }

        [Fact]
        public void ABlankKeywordListsTheNearbyPlacesTwentyAPageAndAFailedFixShowsItsText()
        {
            TestDevice.StartApp();
            TestDevice.SignIn("13700090103");
            AppHost.Run(() => LocationActivity.Strat(AppHost.CurrentActivity, null, 2));
            // Twenty-one rows: the current-position row plus a first page of twenty places.
            Assert.True(AppHost.WaitFor(() => Places().Length == 21));
            Assert.Equal("当前位置", Places()[0]);
            AppHost.ScrollToEnd(AppHost.Find("mRecyclerView"));
            // Scrolling to the end loads the next page, which adds one more row and brings the
            // count to 22.
            Assert.True(AppHost.WaitFor(() => Places().Length == 22));
            AppHost.Back();

            // Clears the device's fix for the failure case and restores it in finally, so later
            // tests still get a location.
            var fix = AMapLocationClient.DeviceLocation;
            AMapLocationClient.DeviceLocation = null;
            try
            {
                TestDevice.Restart();   // the fix of a minute ago would still be used
                AppHost.Run(() => LocationActivity.Strat(AppHost.CurrentActivity, null, 2));
                Assert.True(AppHost.WaitFor(() => (AppHost.Find("mErrorView") as TextView)?.Text == "获取位置失败，定位功能可能已被其他软件拦截"));
            }
            finally { AMapLocationClient.DeviceLocation = fix; }
        }

        [Fact]
        public async Task TheMapOfATaskCentresOnItsPlaceWithThePostersMarker()
        {
            TestDevice.StartApp();
            var user = TestDevice.SignIn("13700090104");
            var task = await TestDevice.PostTask(
                new LocationInfo { AdCode = "110108", Address = "北京市海淀区颐和园路5号", AddressTitle = "北京大学", Latitude = 39.992787, Longitude = 116.310316 },
                "排队", "帮我在校门口排个队");
            AppHost.Run(() => TaskDetailActivity.Start(AppHost.CurrentActivity, task));
            Assert.True(AppHost.WaitFor(() => (AppHost.Find("mTvAddress") as TextView)?.Text.Length > 0));
            AppHost.Tap(AppHost.Find("mTvAddress"));
            // The marker count reaches one only after the map has been filled from the task.
            Assert.True(AppHost.WaitFor(() => (AppHost.Find("mapView") as MapView)?.Map.Markers.Count == 1));
            var map = AppHost.Run(() => ((MapView)AppHost.Find("mapView")).Map);
            // The camera must be centred on the task's coordinates at zoom 17.
            Assert.Equal((39.992787, 116.310316, 17f), (map.Target.Latitude, map.Target.Longitude, map.Zoom));
            Assert.Equal((user.NickName, 39.992787), (map.Markers[0].Title, map.Markers[0].Position.Latitude));

            AppHost.Back();
            // MapActivity started without extras must show the parameter-error toast and close
            // itself.
            AppHost.Run(() => AppHost.CurrentActivity.StartActivity(new Intent(AppHost.CurrentActivity, typeof(MapActivity))));
            Assert.True(AppHost.WaitFor(() => AppHost.Toasts.Contains("参数错误") && !(AppHost.CurrentActivity is MapActivity)));
        }

        [Fact]
        public void TheCityPickerFiltersByPinyinJumpsByLetterAndReturnsTheChoice()
        {
            TestDevice.StartApp();
            TestDevice.SignIn("13700090105");
            TestDevice.Restart();
            TestDevice.StartApp();   // a user with no gender yet fills in the profile
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is NewUserActivity));
            AppHost.Tap(AppHost.Find("new_user_city"));
            Assert.True(AppHost.WaitFor(() => Rows().Length == 27));
            Assert.Equal("北京市", AppHost.Run(() => ((ItemBar)AppHost.Find("item_hotCity")).ItemText));
            AppHost.Tap(AppHost.Find("selectCityKeysText#10"));   // the index letter Z
            // After the letter tap, the first visible row of the city list must be the Z group
            // header.
            Assert.Equal("Z", Rows()[AppHost.Run(() => ((ExpandableListView)AppHost.Find("listViewCity")).FirstVisiblePosition)]);

            // Typing SH filters by pinyin. The group header rows C and S stay in front of their
            // cities.
            AppHost.Type(AppHost.Find("itemClear"), "SH");
            Assert.True(AppHost.WaitFor(() => Rows().SequenceEqual(new[] { "C", "长沙市 - Changsha", "S", "上海市 - Shanghai", "深圳市 - Shenzhen" })));
            // Row 4 is the last city under S, as the rows run header C, its city, header S, then
            // two cities.
            AppHost.Tap(AppHost.Find("listViewCity#4"));
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is NewUserActivity));
            Assert.Equal("深圳市", AppHost.Run(() => ((ItemBar)AppHost.Find("new_user_city")).ItemText));
        }

        /// <summary>
        /// Reads the name label of each place row.
        /// </summary>
        static string[] Places() => Texts("mRecyclerView", "/mTvName");

        static string[] Rows() => Texts("listViewCity", "");

        /// <summary>
        /// Walks rows list#0, list#1 and on until Find returns no view, so it reads only rows that
        /// exist at that moment. A row that is not a TextView gives the text of its first child.
        /// </summary>
        static string[] Texts(string list, string child)
        {
            var texts = new List<string>();
            for (int i = 0; AppHost.Find($"{list}#{i}{child}") is View v; i++)
                texts.Add(AppHost.Run(() => ((TextView)(v is TextView ? v : ((ViewGroup)v).GetChildAt(0))).Text));
            return texts.ToArray();
        }
    }
}
