// Stands in for Android.Text.ISpanned, SpannableString, SpannedString, Html and SpanTypes: styled text is kept as its plain text
// (the device shows text, not styles); spans are accepted and kept.
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Java.Lang;

namespace Android.Text
{
    public interface ISpanned : ICharSequence
    {
    }

    public enum SpanTypes { ExclusiveExclusive }

    public class SpannedString : Object, ISpanned
    {
        readonly string text;
        internal readonly List<Object> Spans = new List<Object>();

        internal SpannedString(string text) { this.text = text ?? ""; }

        public static SpannedString ValueOf(ICharSequence source) => new SpannedString(source?.ToString());

        public int Length() => text.Length;

        public override string ToString() => text;
    }

    public class SpannableString : SpannedString
    {
        SpannableString(string text) : base(text) { }

        public static SpannableString ValueOf(string source) => new SpannableString(source);

        public void SetSpan(Object what, int start, int end, SpanTypes flags) => Spans.Add(what);
    }

    public class Html : Object
    {
        /// <summary>The text of an HTML fragment: tags dropped, &lt;br&gt; as a line break, entities decoded.</summary>
        public static ISpanned FromHtml(string source)
        {
            var s = Regex.Replace(source ?? "", @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            return new SpannedString(WebUtility.HtmlDecode(Regex.Replace(s, "<[^>]*>", "")));
        }
    }
}
