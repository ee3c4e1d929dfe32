// Stands in for Android.Widget.RadioGroup: a column of radio buttons of which at most one is checked; checking one unchecks the
// others and raises CheckedChange with its id.
using System;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class RadioGroup : LinearLayout
    {
        bool updating;

        public RadioGroup(Context context) : this(context, null) { }

        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (!(attrs is AttributeSet a && a.Android("orientation") == "horizontal")) Orientation = Orientation.Vertical;
            if (ResourceTable.Reference((attrs as AttributeSet)?.Android("checkedButton")) is var r && r != null) CheckedRadioButtonId = ResourceTable.Id("id", r.Value.name);
        }

        protected RadioGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int CheckedRadioButtonId { get; private set; } = NoId;

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            if (child is RadioButton button)
            {
                // Adding a button that is already checked does not uncheck the button checked
                // before it in this stub, whereas Android's RadioGroup unchecks it first.
                if (button.Checked) SetChecked(button.Id);
                else if (button.Id == CheckedRadioButtonId && button.Id != NoId) button.Checked = true;
                button.CheckedChange += (s, e) => { if (!updating && e.IsChecked) Check(button.Id); };
            }
            base.AddView(child, index, @params);
        }

        public void Check(int id)
        {
            if (id != NoId && id == CheckedRadioButtonId) return;
            updating = true;
            foreach (var c in Children)
                if (c is RadioButton b) b.Checked = b.Id == id && id != NoId;
            updating = false;
            SetChecked(id);
        }

        void SetChecked(int id)
        {
            CheckedRadioButtonId = id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }
    }
}
