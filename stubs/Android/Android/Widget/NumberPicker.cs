// Stands in for Android.Widget.NumberPicker: a value between MinValue and MaxValue (kept in range); the device sets it by typing
// into it, which raises ValueChanged.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class NumberPicker : LinearLayout
    {
        int min, max, value;

        public NumberPicker(Context context) : this(context, null) { }

        public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected NumberPicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int MinValue
        {
            get => min;
            set { min = value; if (max < min) max = min; Value = this.value; }
        }

        public int MaxValue
        {
            get => max;
            set { max = value; if (min > max) min = max; Value = this.value; }
        }

        public int Value
        {
            get => value;
            set => this.value = Math.Max(min, Math.Min(max, value));
        }

        public event EventHandler<ValueChangeEventArgs> ValueChanged;

        /// <summary>The user picks a value (the device's typing into the picker).</summary>
        internal void Pick(int newValue)
        {
            var old = value;
            Value = newValue;
            if (old != value) ValueChanged?.Invoke(this, new ValueChangeEventArgs(this, old, value));
        }

        public class ValueChangeEventArgs : EventArgs
        {
            public ValueChangeEventArgs(NumberPicker picker, int oldVal, int newVal) { Picker = picker; OldVal = oldVal; NewVal = newVal; }
            public NumberPicker Picker { get; }
            public int OldVal { get; }
            public int NewVal { get; }
        }
    }
}
