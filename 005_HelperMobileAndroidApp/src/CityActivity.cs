/*
 * City picker. All cities are loaded once on a background task, sorted by pinyin, and split into
 * expandable groups by first pinyin letter; the list is rebuilt whenever the keyword changes. A
 * side strip of the distinct first letters jumps to the matching group while it is dragged.
 * Picking a city, from the list or from the current-city bar, returns it as "extra.data" with
 * Result.Ok and finishes. mKeys (letter to group index) and mGroups (the list the adapter reads)
 * are replaced only on the UI thread.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Helper.Mobile.Region;
using Android.Graphics;
using Helper.Mobile.ViewBind;
using Helper.Mobile.Android.App.Widget;

namespace Helper.Mobile.Android.App
{
    [Activity(Label = "选择城市", LaunchMode = global::Android.Content.PM.LaunchMode.SingleTop, ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    [ContentView(Resource.Layout.cityselect)]
    public class CityActivity : BaseActivity
    {
        [ViewAttribute(Resource.Id.itemClear)]
        private EditText mEtKeyword;
        [ViewAttribute(Resource.Id.item_hotCity)]
        private ItemBar mIbCurrentCity;
        [ViewAttribute(Resource.Id.selectCityCharText)]
        private TextView mQuickText;
        [ViewAttribute(Resource.Id.selectCityKeysText)]
        private LinearLayout mQuickLayout;
        [ViewAttribute(Resource.Id.listViewCity)]
        private ExpandableListView mListView;
        [ViewAttribute(Resource.Id.loadView)]
        private View mLoadingView;

        /// <summary>
        /// The adapter holds the same mGroups instance, so the groups are swapped by Clear and
        /// AddRange on that list rather than by assigning a new list.
        /// </summary>
        private Adapter mAdapter;
        /// <summary>
        /// Maps an upper-cased first letter to its index in mGroups; each fetch builds a new
        /// dictionary and assigns it whole.
        /// </summary>
        private Dictionary<char, int> mKeys;
        private List<GroupInfo> mGroups;
        /// <summary>
        /// Null until the first FetchCity loads it, then loaded again only if it becomes null.
        /// </summary>
        private IList<City> mListCity;
        /// <summary>
        /// Distinct first pinyin characters in sorted order, one strip entry each; pinyins
        /// "beijing", "baoding" and "shanghai" give ['b', 's'].
        /// </summary>
        private char[] mFirstSpell;
        /// <summary>
        /// True from a Down on the letter strip until Up, Cancel or Outside.
        /// </summary>
        private bool mIsDrag;
        private global::Android.Graphics.Color mDragColor;
        private City mCurrentCity;
        private string mCurrentCityCode;

        /// <summary>
        /// The caller's current city code travels as "extra.text"; the chosen city comes back
        /// through the caller's OnActivityResult with this requestCode.
        /// </summary>
        public static void Start(Activity activity, string currentCityCode, int requestCode)
        {
            Intent intent = new Intent(activity, typeof(CityActivity));
            intent.PutExtra("extra.text", currentCityCode);
            activity.StartActivityForResult(intent, requestCode);
        }

        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            this.mCurrentCityCode = this.Intent.GetStringExtra("extra.text");
            this.mDragColor = global::Android.Graphics.Color.ParseColor("#30000000");
            this.mKeys = new Dictionary<char, int>();
            this.mGroups = new List<GroupInfo>();
            this.mAdapter = new Adapter(this, this.mGroups, this.OnCityItemClick);

            this.mQuickText.Visibility = ViewStates.Gone;

            this.mListView.SetAdapter(this.mAdapter);
            // Consuming group clicks stops headers from collapsing, so every group stays expanded.
            this.mListView.GroupClick += (o, e) =>
            {
                e.Handled = true;
            };
            this.mIbCurrentCity.Click += (a, b) =>
            {
                // Returns the city matched from the code passed to Start, looked up after the
                // first load.
                this.OnCityItemClick(this.mCurrentCity);
            };
            // Each keystroke runs a new background rebuild into groups of its own, which replace
            // mKeys and mGroups on the UI thread.
            this.mEtKeyword.TextChanged += (a, b) =>
            {
                FetchCity();
            };
            // The loading view stays until the first fetch posts its groups.
            this.mLoadingView.Visibility = ViewStates.Visible;
            this.mListView.Visibility = ViewStates.Gone;

            FetchCity();
        }

        private void FetchCity()
        {
            // Builds its own keys and groups on a background task, so a running rebuild never
            // touches the lists the UI is showing.
            Task.Factory.StartNew(() =>
            {
                var keys = new Dictionary<char, int>();
                var groups = new List<GroupInfo>();
                if (this.mListCity == null)
                {
                    mListCity = City.GetAll().OrderBy(x => x.Pinyin).ToList();
                    mFirstSpell = mListCity.Select(x => x.Pinyin[0]).Distinct().OrderBy(x => x).ToArray();
                    // The current-city label and the letter strip are views, so they are set on
                    // the UI thread once the list exists.
                    this.RunOnUiThread(() =>
                    {
                        this.mCurrentCity = this.mListCity.SingleOrDefault(x => x.Code == mCurrentCityCode);
                        if (mCurrentCity != null)
                        {
                            this.mIbCurrentCity.ItemText = mCurrentCity.Name;
                        }
                        DrawQuickLayout();
                    });
                }
                var keyword = this.mEtKeyword.Text.Trim().ToLower();
                IList<City> list;
                // A blank keyword keeps every city; otherwise the match is case-insensitive on
                // name or pinyin, so "bei" keeps "beijing".
                if (DataValidator.IsNullOrBlank(keyword))
                    list = this.mListCity;
                else
                    list = this.mListCity.Where(x => x.Name.ToLower().Contains(keyword) || x.Pinyin.ToLower().Contains(keyword)).ToList();

                // Groups are created in first-seen order of the sorted list. For baoding, beijing,
                // shanghai: B gets index 0 with two cities and S gets index 1 with one.
                foreach (var item in list)
                {
                    var firstSpell = item.Pinyin.ToUpper()[0];
                    GroupInfo group;
                    if (!keys.ContainsKey(firstSpell))
                    {
                        keys.Add(firstSpell, groups.Count);
                        group = new GroupInfo() { Text = firstSpell };
                        groups.Add(group);
                    }
                    else
                    {
                        group = groups[keys[firstSpell]];
                    }
                    group.Cities.Add(item);
                }
                // Results are applied on the UI thread; each group is expanded and the adapter is
                // told after mGroups holds the new contents.
                this.RunOnUiThread(() =>
                {
                    this.mKeys = keys;
                    this.mGroups.Clear();
                    this.mGroups.AddRange(groups);
                    for (int i = 0; i < this.mGroups.Count; i++)
                    {
                        this.mListView.ExpandGroup(i);
                    }
                    this.mAdapter.NotifyDataSetChanged();
                    this.mLoadingView.Visibility = ViewStates.Gone;
                    this.mListView.Visibility = ViewStates.Visible;
                });
            });
        }

        private void OnCityItemClick(City info)
        {
            Intent data = new Intent();
            // Result intent for the caller; BaseActivity.Finish then plays the close animation.
            data.PutExtra("extra.data", info);
            SetResult(Result.Ok, data);
            Finish();
        }

        #region key值
        /// <summary>
        /// Adds one TextView per letter with weight 1 and height 0, so each letter gets an equal
        /// share of the strip's height.
        /// </summary>
        private void DrawQuickLayout()
        {
            var param = new LinearLayout.LayoutParams(-1, 0);
            param.Weight = 1;
            this.mQuickLayout.RemoveAllViews();
            var textSize = this.Resources.GetDimensionPixelSize(Resource.Dimension.dim_text_normal);
            var textColor = this.Resources.GetColor(Resource.Color.color_text_normal);
            for (int i = 0; i < mFirstSpell.Length; i++)
            {
                var text = new TextView(this);
                text.LayoutParameters = param;
                text.Gravity = GravityFlags.Center;
                text.Text = mFirstSpell[i].ToString();
                text.SetTextColor(textColor);
                text.SetTextSize(global::Android.Util.ComplexUnitType.Px, textSize);
                mQuickLayout.AddView(text);
            }
            this.mQuickLayout.Touch += (o, e) =>
            {
                if (mIsDrag)
                {
                    // A 520 px strip with 26 letters gives 20 px per letter, and a touch at y=95
                    // gives position 4, the fifth letter. Positions past either end are ignored.
                    // On the Down event mIsDrag is still false at this check, so jumping starts
                    // with the next Move.
                    int itemHeight = mQuickLayout.Height / mFirstSpell.Length;
                    int position = (int)(e.Event.GetY() / itemHeight);
                    if (position > -1 && position < mFirstSpell.Length)
                    {
                        var first = mFirstSpell[position];
                        this.mQuickText.Visibility = ViewStates.Visible;
                        this.mQuickText.Text = first.ToString();
                        // Under a keyword filter a strip letter may have no group; then only the
                        // letter bubble shows.
                        if (this.mKeys.ContainsKey(first))
                        {
                            var index = this.mKeys[first];
                            this.mListView.SetSelectedGroup(index);
                        }
                    }
                }
                else
                {
                    this.mQuickText.Visibility = ViewStates.Gone;
                }
                switch (e.Event.Action)
                {
                    case MotionEventActions.Down:
                        mIsDrag = true;
                        mQuickLayout.SetBackgroundColor(mDragColor);
                        break;

                    case MotionEventActions.Up:
                    case MotionEventActions.Cancel:
                    case MotionEventActions.Outside:
                        this.mQuickText.Visibility = ViewStates.Gone;
                        mQuickLayout.SetBackgroundColor(global::Android.Graphics.Color.Transparent);
                        mIsDrag = false;
                        break;
                }
                // Touches on the strip are consumed so they don't reach views beneath it.
                e.Handled = true;
            };
        }
        #endregion

        #region Adapter
        /// <summary>
        /// Reads the shared group list live, so in-place changes show after NotifyDataSetChanged.
        /// </summary>
        class Adapter : BaseExpandableListAdapter
        {
            private IList<GroupInfo> mList;
            private Context mContext;
            private Action<City> mCallback;
            public Adapter(Context context, IList<GroupInfo> list, Action<City> callback)
            {
                this.mContext = context;
                this.mList = list;
                this.mCallback = callback;
            }
            public override int GroupCount
            {
                get { return this.mList.Count; }
            }
            public override bool HasStableIds
            {
                get { return false; }
            }
            public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
            {
                return mList[groupPosition].Cities[childPosition];
            }
            /// <summary>
            /// Ids are plain positions, in line with HasStableIds returning false.
            /// </summary>
            public override long GetChildId(int groupPosition, int childPosition)
            {
                return childPosition;
            }
            public override int GetChildrenCount(int groupPosition)
            {
                return mList[groupPosition].Cities.Count;
            }
            public override Java.Lang.Object GetGroup(int groupPosition)
            {
                return mList[groupPosition];
            }
            public override long GetGroupId(int groupPosition)
            {
                return groupPosition;
            }
            public override bool IsChildSelectable(int groupPosition, int childPosition)
            {
                return true;
            }
            public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
            {
                // A ViewHolder kept in the row's Tag saves a FindViewById on every recycled row.
                ViewHolder holder;
                if (convertView == null)
                {
                    holder = new ViewHolder();
                    convertView = LayoutInflater.From(mContext).Inflate(Resource.Layout.cityselect_listgroupitem, parent, false);
                    holder.Text = convertView.FindViewById<TextView>(Resource.Id.selectCityTextKeyWord);
                    convertView.Tag = holder;
                }
                else
                {
                    holder = convertView.Tag as ViewHolder;
                }
                holder.GroupPosition = groupPosition;
                holder.Text.Text = mList[groupPosition].Text.ToString();
                return convertView;
            }
            public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
            {
                ViewHolder holder;
                if (convertView == null)
                {
                    holder = new ViewHolder();
                    convertView = LayoutInflater.From(mContext).Inflate(Resource.Layout.cityselect_listchilditem, parent, false);
                    holder.Text = convertView.FindViewById<TextView>(Resource.Id.selectCityTextName);
                    convertView.Tag = holder;
                    // Attached once per inflated row. The handler reads the holder's positions at
                    // click time, so a recycled row reports the city it currently shows.
                    holder.Text.Click += (a, b) =>
                    {
                        mCallback?.Invoke(mList[holder.GroupPosition].Cities[holder.ChildPosition]);
                    };
                }
                else
                {
                    holder = convertView.Tag as ViewHolder;
                }
                holder.GroupPosition = groupPosition;
                holder.ChildPosition = childPosition;
                var city = mList[groupPosition].Cities[childPosition];
                // Row text is the name and pinyin, e.g. a city named "Beijing" with pinyin
                // "beijing" shows "Beijing - beijing".
                holder.Text.Text = $"{city.Name} - {city.Pinyin}";
                return convertView;
            }

            /// <summary>
            /// Derives from Java.Lang.Object so it can be stored in a view's Tag.
            /// </summary>
            public class ViewHolder : Java.Lang.Object
            {
                public TextView Text { get; set; }
                public int ChildPosition { get; set; }
                public int GroupPosition { get; set; }
            }
        }

        /// <summary>
        /// One letter group; derives from Java.Lang.Object so GetGroup can return it.
        /// </summary>
        private class GroupInfo : Java.Lang.Object
        {
            public GroupInfo()
            {
                this.Cities = new List<City>();
            }
            public char Text { get; set; }
            public IList<City> Cities { get; set; }
        }
        #endregion
    }
}
