// Part of the UI stand-in (Android.Host): the device's screen as text. One line per shown view that has an id, a text, a picture
// or a state worth seeing ("[id] Kind "text" hint=... (checked) (disabled)"); containers without any of these only indent their
// children. Lists print all their rows ("#n"), pagers their current page, drawers their open drawers; a view class of the app or
// an SDK that overrides ToString prints that.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Graphics.Drawables;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Android.Host
{
    internal static class ScreenText
    {
        internal static string Render(IReadOnlyList<Activity> stack, IReadOnlyList<Dialog> dialogs, List<PopupWindow> popups, List<string> toasts, PermissionPrompt prompt, IReadOnlyList<Exception> errors)
        {
            var sb = new StringBuilder();
            var top = stack.LastOrDefault(a => a.state == Activity.State.Resumed) ?? stack.LastOrDefault();
            if (top == null) sb.AppendLine("(no activity: the app is closed)");
            else
            {
                sb.AppendLine($"== {top.GetType().Name} \"{top.Title}\"   back stack: {string.Join(" > ", stack.Select(a => a.GetType().Name))}");
                if (top.Menu is Views.Menu menu && menu.Items.Any(i => i.IsVisible))
                    sb.AppendLine("menu: " + string.Join("  ", menu.Items.Where(i => i.IsVisible).Select(i => $"[{ResourceTable.IdName(i.ItemId)}] {i.Title}" + (i.ActionView is TextView t ? $" \"{t.Text}\"" + (t.Enabled ? "" : " (disabled)") : ""))));
                Tree(sb, top.Window.Decor, 0);
            }
            foreach (var d in dialogs)
            {
                sb.AppendLine($"-- dialog {d.GetType().Name}" + (d.Cancelable ? "" : " (not cancelable)"));
                Tree(sb, d.Window.Decor, 1);
            }
            foreach (var p in popups.Where(p => p.Window != null))
            {
                sb.AppendLine("-- popup" + (p.Anchor != null ? " at " + p.Anchor : ""));
                Tree(sb, p.Window.Decor, 1);
            }
            foreach (var t in toasts) sb.AppendLine($"toast: {t}");
            if (prompt != null) sb.AppendLine($"permission prompt ({prompt.Activity.GetType().Name}): allow {string.Join(", ", prompt.Asked.Select(p => p.Substring(p.LastIndexOf('.') + 1)))}?  (allow/deny)");
            foreach (var n in NotificationManager.Posted) sb.AppendLine($"notification {n.Key}: {n.Value}");
            if (AppHost.KeyboardView != null) sb.AppendLine($"keyboard: up for {AppHost.KeyboardView}");
            foreach (var e in errors) sb.AppendLine($"! crash: {e.GetType().Name}: {e.Message}");
            return sb.ToString();
        }

        static void Tree(StringBuilder sb, View v, int depth)
        {
            if (v.Visibility != ViewStates.Visible) return;
            var line = Line(v);
            if (line != null) sb.Append(' ', depth * 2).AppendLine(line);
            var inner = line != null ? depth + 1 : depth;
            if (!(v is ViewGroup g)) return;
            var rows = v is AbsListView || v is RecyclerView;
            for (int i = 0; i < g.ChildCount; i++)
            {
                var c = g.GetChildAt(i);
                if (!g.ShowsChild(c)) continue;
                if (rows && c.Visibility == ViewStates.Visible)
                {
                    var row = Line(c);
                    sb.Append(' ', inner * 2).AppendLine($"#{i}" + (row != null ? " " + row : ""));
                    if (c is ViewGroup cg) foreach (var cc in cg.Children) Tree(sb, cc, inner + 1);
                }
                else Tree(sb, c, inner);
            }
        }

        static string Line(View v)
        {
            var id = ResourceTable.IdName(v.Id);
            var s = new StringBuilder(id != null ? $"[{id}] " : "");
            var custom = v.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType.Assembly != typeof(View).Assembly;
            var kind = v.GetType().Name;
            var interesting = id != null || custom;
            switch (v)
            {
                case Toolbar t: s.Append("Toolbar" + (t.Title != null ? $" \"{t.Title}\"" : "")); interesting = true; break;
                case WebView w: s.Append($"WebView {w.Url} \"{w.Title}\" {Cut(w.PageText, 200)}" + string.Concat(w.Links.Select(l => $"\n    link \"{l.Key}\" -> {l.Value}"))); interesting = true; break;
                case NumberPicker p: s.Append($"NumberPicker {p.Value} ({p.MinValue}-{p.MaxValue})"); interesting = true; break;
                case TextView t:
                    s.Append(kind);
                    if (t.Text.Length > 0) { s.Append($" \"{(t.InputType?.Contains("Password") == true ? new string('*', t.Text.Length) : t.Text)}\""); interesting = true; }
                    if (t.Hint != null && (t is EditText || t.Text.Length == 0)) { s.Append($" hint=\"{t.Hint}\""); interesting |= t is EditText; }
                    if (t is CompoundButton cb) s.Append(cb.Checked ? " (checked)" : " (unchecked)");
                    if (t is CheckedTextView ct && ct.Checked) s.Append(" (checked)");
                    if (t.IsFocused) s.Append(" (focused)");
                    break;
                case ImageView i:
                    s.Append(kind + (i.Drawable != null ? $" <{i.Drawable}>" : ""));
                    interesting |= i.Drawable != null && i.Clickable;
                    break;
                case ProgressBar p: s.Append(kind + (p.Progress > 0 ? $" {p.Progress}/{p.Max}" : "")); break;
                case AbsListView l:
                    s.Append($"{kind} rows {l.FirstVisiblePosition}-{l.LastVisiblePosition} of {l.ChildCount} shown"); interesting = true; break;
                case RecyclerView r:
                    var m = r.GetLayoutManager();
                    s.Append($"{kind} items {m?.FirstVisible ?? 0}-{m?.LastVisible ?? -1} of {r.ChildCount} shown"); interesting = true; break;
                case ViewPager p: s.Append($"{kind} page {p.CurrentItem + 1} of {p.Adapter?.Count ?? 0}"); interesting = true; break;
                case SwipeRefreshLayout sr: s.Append(kind + (sr.Refreshing ? " (refreshing)" : "")); interesting |= sr.Refreshing; break;
                case DrawerLayout d: s.Append(kind); break;
                default: s.Append(kind); break;
            }
            if (custom) s.Append(' ').Append(v);
            if (!v.Enabled) { s.Append(" (disabled)"); interesting = true; }
            return interesting ? s.ToString() : null;
        }

        static string Cut(string text, int max) => text == null ? "" : text.Length <= max ? text : text.Substring(0, max) + "…";
    }
}
