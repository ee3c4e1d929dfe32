// Stands in for Android.Widget.TextView (and TextView.BufferType): a view that shows a text (or its hint), raises TextChanged
// when the text changes, and sizes itself to its text (14sp characters, wrapped at its width).
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    public class TextView : View
    {
        ICharSequence text = new Java.Lang.String("");

        public TextView(Context context) : this(context, null) { }

        public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Paint = new TextPaint { TextSize = 14 * Resources.DisplayMetrics.ScaledDensity };
            if (!(attrs is AttributeSet a)) return;
            if (a.Android("text") is string t) text = new Java.Lang.String(ResourceTable.Resolve(t) ?? "");
            if (a.Android("hint") is string h) HintFormatted = new Java.Lang.String(ResourceTable.Resolve(h));
            if (a.Android("textSize") is string s) Paint.TextSize = Resources.ToPixels(s);
            if (a.Android("textColor") is string c && ResourceTable.Resolve(c) is string color && color.StartsWith("#")) TextColor = Color.ParseColor(color);
            if (a.Android("maxLines") is string m) MaxLines = ResourceTable.ParseInt(m);
            if (a.Android("singleLine") == "true" || a.Android("lines") == "1") MaxLines = 1;
            if (a.Android("gravity") is string g) Gravity = GravityFlagsParser.Parse(g);
            InputType = a.Android("inputType");
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public ICharSequence TextFormatted
        {
            get => text;
            set
            {
                var old = text?.ToString() ?? "";
                text = value ?? new Java.Lang.String("");
                var now = text.ToString();
                RequestLayout();
                // Only TextChanged is raised, with the whole old text reported as replaced from
                // index 0; Android also raises BeforeTextChanged and AfterTextChanged around it.
                TextChanged?.Invoke(this, new TextChangedEventArgs(now, 0, old.Length, now.Length));
            }
        }

        public string Text
        {
            get => text.ToString();
            set => TextFormatted = new Java.Lang.String(value ?? "");
        }

        public void SetText(ICharSequence text, BufferType type) => TextFormatted = text;

        public void SetText(string text) => Text = text;

        public ICharSequence HintFormatted { get; set; }

        public string Hint
        {
            get => HintFormatted?.ToString();
            set => HintFormatted = value == null ? null : new Java.Lang.String(value);
        }

        public TextPaint Paint { get; }

        /// <summary>The text size in pixels.</summary>
        public float TextSize
        {
            get => Paint.TextSize;
            set => SetTextSize(ComplexUnitType.Sp, value);
        }

        public void SetTextSize(ComplexUnitType unit, float size)
        {
            var m = Resources.DisplayMetrics;
            // Every unit other than px and dip is scaled as sp here, whereas Android converts pt,
            // in and mm by the screen's dots per inch.
            Paint.TextSize = unit == ComplexUnitType.Px ? size : unit == ComplexUnitType.Dip ? size * m.Density : size * m.ScaledDensity;
            RequestLayout();
        }

        public Color TextColor { get; private set; } = Color.ParseColor("#000000");

        public void SetTextColor(Color color) => TextColor = color;

        public GravityFlags Gravity { get; set; }

        public int MaxLines { get; private set; } = int.MaxValue;

        public void SetMaxLines(int maxLines) { MaxLines = maxLines; RequestLayout(); }

        /// <summary>android:inputType as written (e.g. "number", "textPassword").</summary>
        internal string InputType { get; }

        public int CompoundDrawablePadding { get; set; }

        internal Drawable[] CompoundDrawables { get; } = new Drawable[4];

        public void SetCompoundDrawables(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
            CompoundDrawables[0] = left; CompoundDrawables[1] = top; CompoundDrawables[2] = right; CompoundDrawables[3] = bottom;
        }

        string Shown => text.ToString().Length > 0 ? text.ToString() : Hint ?? "";

        /// <summary>
        /// Width counts only the shown text and padding; compound drawables and
        /// CompoundDrawablePadding are left out, which Android adds.
        /// </summary>
        internal override int ContentWidth(int widthMeasureSpec) => (int)System.Math.Ceiling(Paint.MeasureText(Shown)) + PaddingLeft + PaddingRight;

        internal override int ContentHeight(int widthMeasureSpec)
        {
            var width = MeasureSpec.GetMode(widthMeasureSpec) == MeasureSpecMode.Unspecified ? 0 : MeasureSpec.GetSize(widthMeasureSpec) - PaddingLeft - PaddingRight;
            var lines = System.Math.Min(MaxLines, Android.Text.Layout.CountLines(Shown, Paint, width));
            return (int)(lines * Paint.TextSize * 1.2f) + PaddingTop + PaddingBottom;
        }

        public enum BufferType { Normal }
    }
}
