/*
 * A cancelable date picker built from three NumberPickers for year, month and day, starting at
 * today's date. Changing the year or month recomputes the day picker's upper bound so the three
 * values form a real date. DateValue reads or writes all three at once. The confirm button raises
 * DateSet with the chosen date, and cancel only dismisses.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App.Dialog
{
    [ContentView(Resource.Layout.dialog_date)]
    public class DateDialog : BaseDialog
    {
        [View(Resource.Id.year)]
        private NumberPicker mYear;
        [View(Resource.Id.month)]
        private NumberPicker mMonth;
        [View(Resource.Id.day)]
        private NumberPicker mDay;

        [View(Resource.Id.confirm)]
        private Button mBtnConfirm;
        [View(Resource.Id.cancel)]
        private Button mBtnCancel;
        public DateDialog(Context context) : base(context)
        {

        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetCancelable(true);


            var now = DateTime.Now.Date;


            // The year range covers every year DateTime accepts, 1 to 9999, so DateValue can build
            // a DateTime from any year the picker shows.
            mYear.MinValue = DateTime.MinValue.Year;
            mYear.MaxValue = DateTime.MaxValue.Year;
            // Blocking descendant focus keeps the picker's inner text field from taking focus, so
            // values are changed by scrolling rather than typing.
            mYear.DescendantFocusability = DescendantFocusability.BlockDescendants;

            mYear.Value = now.Year;




            mMonth.MinValue = 1;
            mMonth.MaxValue = 12;
            mMonth.DescendantFocusability = DescendantFocusability.BlockDescendants;
            mMonth.Value = now.Month;


            mDay.MinValue = 1;
            // The day range starts at the length of the current month, for example 30 in April.
            mDay.MaxValue = DateTime.DaysInMonth(now.Year, now.Month);
            mDay.DescendantFocusability = DescendantFocusability.BlockDescendants;
            mDay.Value = now.Day;





            // Only the year and month affect the month's length, so the day picker needs no
            // handler.
            mMonth.ValueChanged += OnValueChanged;
            mYear.ValueChanged += OnValueChanged;



            mBtnCancel.Click += OnButtonClick;
            mBtnConfirm.Click += OnButtonClick;
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            // Both buttons share this handler. Only confirm raises DateSet, and both dismiss.
            if (sender == mBtnConfirm)
            {
                DateSet?.Invoke(this, new DateSetEventArgs(DateValue));
            }

            Dismiss();
        }



        /// <summary>
        /// Sets the last day of the selected month as the day picker's upper limit. For example,
        /// February 2024 gives 29.
        /// </summary>
        private void OnValueChanged(object sender, NumberPicker.ValueChangeEventArgs e)
        {
            mDay.MaxValue = DateTime.DaysInMonth(mYear.Value, mMonth.Value);
        }

        public DateTime DateValue
        {
            get
            {
                // When a lower maximum is set, NumberPicker pulls its value down to it. Picking 31
                // January 2023 and then February therefore reads back as 28 February.
                return new DateTime(mYear.Value, mMonth.Value, mDay.Value);
            }
            // Set this only after the dialog has been shown, because the pickers are bound and
            // reset to today in OnCreate.
            set
            {
                mYear.Value = value.Year;
                mMonth.Value = value.Month;

                // The day range is recomputed for the new month before the day is set, so the
                // day is not clamped to the old month's length.
                OnValueChanged(null, null);
                mDay.Value = value.Day;
            }
        }

        public event EventHandler<DateSetEventArgs> DateSet;
        /// <summary>
        /// Carries the date read from the pickers at the moment confirm was pressed.
        /// </summary>
        public class DateSetEventArgs : EventArgs
        {
            public DateTime DateValue { get; set; }
            public DateSetEventArgs(DateTime dateValue)
            {
                DateValue = dateValue;
            }
        }
    }
}
