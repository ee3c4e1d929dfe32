// Stands in for the device's activity manager and screen: the host that runs an app's screens here. Not an Android API
// (Android.Host exists only in the stand-in); the device program and in-process tests drive the app through it.
//
//   Start(appAssembly)        loads the resource designer, makes the [Application] class (from the app or the assemblies it
//                             references) and runs its OnCreate, then starts the MAIN/LAUNCHER activity; all on the UI thread.
//                             A new start is a fresh install to the host: an earlier run's activities are destroyed, and its
//                             dialogs, toasts, prompts and crashes dropped. Permission grants and denials last: they are kept in
//                             the device's data folder (runtime-permissions) and read again at each start.
//   Run(action) / Run(func)   runs code on the UI thread and waits for it (exceptions go back to the caller).
//   WaitIdle(timeout)         waits until the app is idle: no UI message due within QuietMillis, none run for QuietMillis, and
//                             no background work registered with BeginWork; true when idle before the timeout. Work the app
//                             starts on other threads is seen only by the messages it posts back, so a slow answer may come
//                             after this returns: then wait for what is expected with WaitFor(condition).
//   WaitFor(condition)        waits until a condition (checked on the UI thread) holds; false on timeout.
//   Find(path)                a shown view by id name: "btn_login", a list row "lv_home#2", a view in a row
//                             "lv_home#2/textViewTitle", the toolbar's up button "home", or by its text in quotes: "\"任务\"";
//                             searched in the top popup, dialog, then the activity; null if none.
//   Tap, LongPress, Type, Check, ChooseMenu, Back, ScrollToEnd, PullToRefresh, FollowLink, TapNotification, Answer(allow)
//                             what the user does (on the UI thread; an app exception is a crash, see Errors; a view that is
//                             missing, not shown or behind a dialog throws InvalidOperationException saying so).
//   Render()                  the screen as text: activity and back stack, title, menu, view tree with id names, texts and
//                             states, list rows, dialogs, popups, new toasts, permission prompt, notifications, keyboard, crashes.
//   State: CurrentActivity, Activities (back stack, bottom first), Dialogs, Toasts (every text shown), Prompt, Errors,
//   ExternalIntents (intents no app activity answers, e.g. a dial), Closed (the last activity finished).
//   Hooks for other stand-ins: ShowToast/ClearToast (the app's Toast), CheckPermission/RequestPermissions/ShouldShowRationale
//   (ActivityCompat, ContextCompat), ExternalHandler (answers an external activity started for a result), BeginWork.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    public static class AppHost
    {
        static readonly List<Activity> stack = new List<Activity>();
        static readonly List<Dialog> dialogs = new List<Dialog>();
        static readonly List<PopupWindow> popups = new List<PopupWindow>();
        static readonly List<string> toasts = new List<string>();
        static readonly List<Exception> errors = new List<Exception>();
        static readonly List<Intent> externals = new List<Intent>();
        static readonly Queue<PermissionPrompt> prompts = new Queue<PermissionPrompt>();
        static readonly HashSet<string> granted = new HashSet<string>(), denied = new HashSet<string>();
        static List<System.Type> appTypes;
        static volatile bool dirty;
        static int work, rendered;

        /// <summary>How many list rows one screen shows.</summary>
        public static int VisibleRows { get; set; } = 8;

        /// <summary>How long the app must be quiet to count as idle.</summary>
        const int QuietMillis = 500;

        /// <summary>Answers an intent no activity of the app handles, started for a result (e.g. the camera); null: canceled.</summary>
        public static Func<Intent, Tuple<Result, Intent>> ExternalHandler { get; set; }

        public static Application Application { get; private set; }
        public static Activity CurrentActivity => Locked(() => stack.LastOrDefault(a => !a.IsFinishing) ?? stack.LastOrDefault());
        public static IReadOnlyList<Activity> Activities => Locked(() => stack.ToList());
        public static IReadOnlyList<Dialog> Dialogs => Locked(() => dialogs.ToList());
        public static IReadOnlyList<string> Toasts => Locked(() => toasts.ToList());
        public static string CurrentToast { get; private set; }
        public static IReadOnlyList<Exception> Errors => Locked(() => errors.ToList());
        public static IReadOnlyList<Intent> ExternalIntents => Locked(() => externals.ToList());
        public static PermissionPrompt Prompt => Locked(() => prompts.Count > 0 ? prompts.Peek() : null);
        public static bool KeyboardShown => KeyboardView != null;
        public static bool Closed { get; private set; }
        internal static View KeyboardView { get; set; }
        internal static string AppTheme { get; private set; } = "AppTheme";

        static T Locked<T>(Func<T> f) { lock (stack) return f(); }

        // ---- starting the app ----

        public static void Start(Assembly appAssembly)
        {
            Run(() =>
            {
                foreach (var a in Activities.Reverse()) Remove(a, true);
                lock (stack)
                {
                    dialogs.Clear(); popups.Clear(); prompts.Clear(); toasts.Clear(); errors.Clear(); externals.Clear(); ReadGrants();
                    rendered = 0;
                }
                KeyboardView = null;
                CurrentToast = null;
                Closed = false;
                ResourceIdManager.UpdateIdValues();
                appTypes = AppTypes(appAssembly).ToList();
                var appType = appTypes.FirstOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null && typeof(Application).IsAssignableFrom(t));
                var theme = ResourceTable.Reference(appType?.GetCustomAttribute<ApplicationAttribute>().Theme);
                if (theme != null) AppTheme = theme.Value.name;
                Application = appType == null ? new Application() : (Application)Create(appType);
                Application.OnCreate();
                var launcher = appTypes.FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true
                    || t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains("android.intent.action.MAIN") && (f.Categories ?? new string[0]).Contains("android.intent.category.LAUNCHER")))
                    ?? throw new InvalidOperationException("No MAIN/LAUNCHER activity in " + appAssembly.GetName().Name);
                StartActivity(null, new Intent("android.intent.action.MAIN") { ComponentType = launcher }.SetFlags(ActivityFlags.NewTask), -1);
            });
        }

        /// <summary>The app's types and those of the assemblies it references that build on Mono.Android (read once a start).</summary>
        static IEnumerable<System.Type> AppTypes(Assembly app)
        {
            var mono = typeof(Activity).Assembly.GetName().Name;
            var assemblies = new List<Assembly> { app };
            foreach (var name in app.GetReferencedAssemblies())
            {
                try
                {
                    var a = Assembly.Load(name);
                    if (a.GetReferencedAssemblies().Any(n => n.Name == mono)) assemblies.Add(a);
                }
                catch (Exception) { }
            }
            return assemblies.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } });
        }

        /// <summary>Makes each of the app's [BroadcastReceiver] classes whose [IntentFilter] names the intent's action and gives it
        /// the intent, after the current message.</summary>
        internal static void Broadcast(Context context, Intent intent)
        {
            foreach (var t in (appTypes ?? new List<System.Type>()).Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && t.GetCustomAttribute<BroadcastReceiverAttribute>() != null
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action))))
                Looper.MainLooper.Enqueue(() => ((BroadcastReceiver)Create(t)).OnReceive(context, intent), 0);
        }

        static object Create(System.Type type)
        {
            var plain = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
            if (plain != null) return plain.Invoke(null);
            return Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);
        }

        internal static ActivityAttribute ActivityInfo(System.Type type) => type.GetCustomAttribute<ActivityAttribute>();

        // ---- the UI thread ----

        public static void Run(Action action) => Run<object>(() => { action(); return null; });

        public static T Run<T>(Func<T> func)
        {
            var looper = Looper.MainLooper;
            if (looper.IsCurrent) return func();
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                looper.Enqueue(() =>
                {
                    try { result = func(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                }, 0);
                done.Wait();
            }
            if (error is UserError) throw new InvalidOperationException(error.Message);
            if (error != null) throw new InvalidOperationException("On the UI thread: " + error.Message, error);
            return result;
        }

        /// <summary>Runs what the user does on the UI thread; an exception from the app is a crash (Errors).</summary>
        static void Act(Action action) => Run(() =>
        {
            try { action(); }
            catch (UserError) { throw; }
            catch (Exception e) { Crash(e); }
        });

        sealed class UserError : Exception
        {
            public UserError(string message) : base(message) { }
        }

        internal static void Crash(Exception e)
        {
            while (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            var handled = AndroidEnvironment.RaiseUnhandledException(e);
            lock (stack) errors.Add(e);
            Console.Error.WriteLine((handled ? "Handled exception (main): " : "FATAL EXCEPTION (main): ") + e);
        }

        /// <summary>Marks background work the device should wait for; dispose when it is done.</summary>
        public static IDisposable BeginWork()
        {
            Interlocked.Increment(ref work);
            return new Work();
        }

        sealed class Work : IDisposable
        {
            int done;
            public void Dispose() { if (Interlocked.Exchange(ref done, 1) == 0) Interlocked.Decrement(ref work); }
        }

        public static bool WaitIdle(int timeoutMillis = 20000)
        {
            var looper = Looper.MainLooper;
            var end = Looper.Now + timeoutMillis;
            while (Looper.Now < end)
            {
                if (Volatile.Read(ref work) == 0 && !looper.Busy && !looper.HasDue(QuietMillis) && Looper.Now - looper.LastActive >= QuietMillis) return true;
                Thread.Sleep(10);
            }
            return false;
        }

        public static bool WaitFor(Func<bool> condition, int timeoutMillis = 20000)
        {
            var end = Looper.Now + timeoutMillis;
            while (Looper.Now < end)
            {
                if (Run(condition)) return true;
                Thread.Sleep(20);
            }
            return false;
        }

        // ---- layout after each message ----

        internal static void RequestLayout() => dirty = true;

        internal static void Traverse()
        {
            for (int i = 0; dirty && i < 5; i++)
            {
                dirty = false;
                foreach (var w in Windows()) Lay(w);
            }
        }

        static void Lay(Window w)
        {
            var m = Android.Content.Res.Resources.System.DisplayMetrics;
            int Spec(int size, int screen) => size >= 0 ? View.MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.Exactly)
                : View.MeasureSpec.MakeMeasureSpec(screen, size == ViewGroup.LayoutParams.MatchParent ? MeasureSpecMode.Exactly : MeasureSpecMode.AtMost);
            w.Decor.Measure(Spec(w.Attributes.Width, m.WidthPixels), Spec(w.Attributes.Height, m.HeightPixels));
            w.Decor.Layout(0, 0, w.Decor.MeasuredWidth, w.Decor.MeasuredHeight);
        }

        /// <summary>The windows on the screen, bottom first: the current activity's, its dialogs, the popups.</summary>
        internal static List<Window> Windows()
        {
            lock (stack)
            {
                var result = new List<Window>();
                var top = stack.LastOrDefault(a => a.state == Activity.State.Resumed);
                if (top != null) result.Add(top.Window);
                result.AddRange(ShownDialogs().Select(d => d.Window));
                result.AddRange(popups.Where(p => p.Window != null && (p.ContentView.Context == top || !(p.ContentView.Context is Activity))).Select(p => p.Window));
                return result;
            }
        }

        /// <summary>The dialogs on the screen: those of the current activity (or of no activity).</summary>
        static List<Dialog> ShownDialogs()
        {
            lock (stack)
            {
                var top = stack.LastOrDefault(a => a.state == Activity.State.Resumed);
                return dialogs.Where(d => d.OwnerActivity == null || d.OwnerActivity == top).ToList();
            }
        }

        // ---- activities ----

        internal static bool IsTaskRoot(Activity a) => Locked(() => stack.FirstOrDefault() == a);

        /// <summary>Starts the activity an intent names, after the current message (as Android does).</summary>
        internal static void StartActivity(Activity caller, Intent intent, int requestCode)
            => Looper.MainLooper.Enqueue(() => Launch(caller, intent, requestCode), 0);

        internal static void Finish(Activity a) => Looper.MainLooper.Enqueue(() => Remove(a), 0);

        static void Launch(Activity caller, Intent intent, int requestCode)
        {
            var type = intent.ComponentType ?? (intent.Action == null ? null : appTypes.FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t)
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action))));
            if (type == null)
            {
                lock (stack) externals.Add(intent);
                if (requestCode >= 0 && caller != null)
                {
                    var answer = ExternalHandler?.Invoke(intent);
                    caller.PerformActivityResult(requestCode, answer?.Item1 ?? Result.Canceled, answer?.Item2);
                }
                return;
            }
            var mode = ActivityInfo(type)?.LaunchMode ?? LaunchMode.Multiple;
            var clearTop = (intent.Flags & ActivityFlags.ClearTop) != 0;
            var singleTop = mode == LaunchMode.SingleTop;
            List<Activity> live;
            lock (stack) live = stack.Where(a => !a.IsFinishing).ToList();
            var existing = mode == LaunchMode.SingleTask || mode == LaunchMode.SingleInstance || clearTop ? live.LastOrDefault(a => a.GetType() == type) : null;
            if (existing != null)
            {
                foreach (var above in live.Skip(live.IndexOf(existing) + 1).Reverse()) Remove(above, true);
                if (clearTop && mode == LaunchMode.Multiple && !singleTop) Remove(existing, true);
                else
                {
                    Renew(existing, intent);
                    return;
                }
            }
            else if (singleTop && live.LastOrDefault()?.GetType() == type)
            {
                Renew(live.Last(), intent);
                return;
            }

            var created = (Activity)Create(type);
            created.Intent = intent;
            created.RequestCode = requestCode;
            created.ResultTo = requestCode >= 0 ? caller : null;
            var theme = ResourceTable.Reference(ActivityInfo(type)?.Theme);
            if (theme != null) created.ThemeStyle = theme.Value.name;
            Activity previous;
            lock (stack)
            {
                previous = stack.LastOrDefault(a => a.state == Activity.State.Resumed);
                stack.Add(created);
            }
            previous?.PerformPause();
            created.PerformCreate();
            if (!created.IsFinishing) created.PerformStart();
            if (!created.IsFinishing) created.PerformResume();
            if (created.state == Activity.State.Resumed)
                foreach (var below in Activities.Where(a => a != created && a.state == Activity.State.Paused)) below.PerformStop();
            RequestLayout();
        }

        static void Renew(Activity a, Intent intent)
        {
            var resumed = a.state == Activity.State.Resumed;
            if (resumed) a.PerformPause();
            a.PerformNewIntent(intent);
            Resume(a);
        }

        /// <summary>Activity.Recreate: after the current message the activity is destroyed and a new instance of its class, with its
        /// intent, takes its place.</summary>
        internal static void Recreate(Activity a) => Looper.MainLooper.Enqueue(() =>
        {
            lock (stack) if (a.IsFinishing || !stack.Contains(a)) return;
            var created = (Activity)Create(a.GetType());
            created.Intent = a.Intent;
            created.RequestCode = a.RequestCode;
            created.ResultTo = a.ResultTo;
            created.ThemeStyle = a.ThemeStyle;
            var resumed = a.state == Activity.State.Resumed;
            if (resumed) a.PerformPause();
            if (a.state == Activity.State.Paused || a.state == Activity.State.Started) a.PerformStop();
            a.PerformDestroy();
            lock (stack)
            {
                stack[stack.IndexOf(a)] = created;
                dialogs.RemoveAll(d => d.OwnerActivity == a);
                popups.RemoveAll(p => p.ContentView.Context == a);
                if (KeyboardView?.Context == a) KeyboardView = null;
            }
            created.PerformCreate();
            if (!created.IsFinishing) created.PerformStart();
            if (resumed && !created.IsFinishing) created.PerformResume();
            RequestLayout();
        }, 0);

        static void Resume(Activity a)
        {
            if (a.state == Activity.State.Stopped || a.state == Activity.State.Created) a.PerformStart();
            if (a.state != Activity.State.Resumed) a.PerformResume();
            RequestLayout();
        }

        static void Remove(Activity a) => Remove(a, false);

        static void Remove(Activity a, bool cleared)
        {
            bool wasTop;
            lock (stack)
            {
                if (!stack.Contains(a)) return;
                wasTop = stack.Last() == a;
                if (cleared) a.MarkFinishing();
            }
            if (a.state == Activity.State.Resumed) a.PerformPause();
            Activity top;
            lock (stack)
            {
                stack.Remove(a);
                top = stack.LastOrDefault();
            }
            if (!cleared && a.ResultTo != null && a.RequestCode >= 0 && a.ResultTo.state != Activity.State.Destroyed) a.ResultTo.PerformActivityResult(a.RequestCode, a.ResultCode, a.ResultData);
            if (wasTop && top != null && !top.IsFinishing && !cleared) Resume(top);
            if (a.state == Activity.State.Paused || a.state == Activity.State.Started) a.PerformStop();
            if (a.state != Activity.State.Destroyed && a.state != Activity.State.New) a.PerformDestroy();
            lock (stack)
            {
                dialogs.RemoveAll(d => d.OwnerActivity == a);
                popups.RemoveAll(p => p.ContentView.Context == a);
                if (KeyboardView?.Context == a) KeyboardView = null;
                if (stack.Count == 0) Closed = true;
            }
        }

        internal static void BuildMenu(Activity a)
        {
            var menu = new Views.Menu();
            var toolbar = (a as Support.V7.App.AppCompatActivity)?.SupportActionBar?.Toolbar;
            if (!a.OnCreateOptionsMenu(menu)) menu = null;
            a.Menu = menu;
            toolbar?.ShowMenu(menu);
        }

        internal static void AddDialog(Dialog d) { lock (stack) dialogs.Add(d); RequestLayout(); }
        internal static void RemoveDialog(Dialog d) { lock (stack) dialogs.Remove(d); }
        internal static void AddPopup(PopupWindow p) { lock (stack) popups.Add(p); RequestLayout(); }
        internal static void RemovePopup(PopupWindow p) { lock (stack) popups.Remove(p); }

        // ---- toasts ----

        public static void ShowToast(string text)
        {
            lock (stack) toasts.Add(text);
            CurrentToast = text;
        }

        public static void ClearToast() => CurrentToast = null;

        // ---- permissions ----

        static readonly string[] dangerous =
        {
            "android.permission.READ_EXTERNAL_STORAGE", "android.permission.WRITE_EXTERNAL_STORAGE", "android.permission.ACCESS_COARSE_LOCATION",
            "android.permission.ACCESS_FINE_LOCATION", "android.permission.CAMERA", "android.permission.READ_PHONE_STATE", "android.permission.CALL_PHONE",
            "android.permission.RECORD_AUDIO", "android.permission.READ_CONTACTS",
        };

        static string GrantsFile => Path.Combine(Application.DataDir, "runtime-permissions");

        /// <summary>The grants and denials the user gave on this device (its data folder), one "granted|denied name" a line.</summary>
        static void ReadGrants()
        {
            granted.Clear(); denied.Clear();
            if (!File.Exists(GrantsFile)) return;
            foreach (var w in File.ReadAllLines(GrantsFile).Select(l => l.Split(' ')).Where(w => w.Length == 2))
                (w[0] == "granted" ? granted : denied).Add(w[1]);
        }

        /// <summary>Granted: declared in the manifest and, for a dangerous permission, allowed by the user.</summary>
        public static Permission CheckPermission(string permission)
        {
            if (!PackageManager.RequestedPermissions.Contains(permission)) return Permission.Denied;
            lock (stack) return !dangerous.Contains(permission) || granted.Contains(permission) ? Permission.Granted : Permission.Denied;
        }

        /// <summary>True after the user denied the permission once.</summary>
        public static bool ShouldShowRationale(Activity activity, string permission)
        {
            lock (stack) return denied.Contains(permission) && !granted.Contains(permission);
        }

        /// <summary>Asks the user (a prompt the device answers) for the permissions not yet granted; the answer goes to the
        /// activity's OnRequestPermissionsResult. Undeclared permissions are denied without asking.</summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            Looper.MainLooper.Enqueue(() =>
            {
                var ask = permissions.Where(p => PackageManager.RequestedPermissions.Contains(p) && CheckPermission(p) == Permission.Denied).ToArray();
                if (ask.Length == 0) Deliver(activity, permissions, requestCode);
                else lock (stack) prompts.Enqueue(new PermissionPrompt(activity, permissions, ask, requestCode));
            }, 0);
        }

        static void Deliver(Activity activity, string[] permissions, int requestCode)
            => activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(CheckPermission).ToArray());

        /// <summary>The user answers the current permission prompt; the device keeps the answer.</summary>
        public static void Answer(bool allow) => Act(() =>
        {
            PermissionPrompt p;
            lock (stack)
            {
                if (prompts.Count == 0) throw new UserError("No permission prompt");
                p = prompts.Dequeue();
                foreach (var name in p.Asked) (allow ? granted : denied).Add(name);
                Directory.CreateDirectory(Application.DataDir);
                File.WriteAllLines(GrantsFile, granted.Select(n => "granted " + n).Concat(denied.Select(n => "denied " + n)));
            }
            Deliver(p.Activity, p.Permissions, p.RequestCode);
        });

        // ---- finding views ----

        /// <summary>The views of each window, top window first (popups, dialogs, the activity).</summary>
        static IEnumerable<View> Roots() => Windows().Select(w => (View)w.Decor).Reverse();

        public static View Find(string path) => Run(() =>
        {
            IEnumerable<View> scopes = Roots().ToList();
            View found = null;
            foreach (var part in path.Split('/'))
            {
                var hash = part.IndexOf('#');
                var name = hash < 0 ? part : part.Substring(0, hash);
                found = name.Length == 0 ? found : scopes.Select(s => Search(s, name)).FirstOrDefault(v => v != null);
                if (found == null) return null;
                if (hash >= 0)
                {
                    found = Row(found, int.Parse(part.Substring(hash + 1)));
                    if (found == null) return null;
                }
                scopes = new[] { found };
            }
            return found;
        });

        static View Search(View v, string name)
        {
            if (v.Visibility != ViewStates.Visible) return null;
            var text = name.Length > 1 && name[0] == '"' && name[name.Length - 1] == '"' ? name.Substring(1, name.Length - 2) : null;
            if (text != null ? (v as TextView)?.Text == text : ResourceTable.IdName(v.Id) == name) return v;
            if (v is ViewGroup g)
                foreach (var c in g.Children)
                    if (g.ShowsChild(c) && Search(c, name) is View f) return f;
            return null;
        }

        /// <summary>Row n of a list: a list view's child (headers count), a recycler view's item at that adapter position.</summary>
        static View Row(View list, int n)
        {
            if (list is RecyclerView r) return r.FindViewHolderForAdapterPosition(n)?.ItemView;
            return list is ViewGroup g ? g.GetChildAt(n) : null;
        }

        // ---- what the user does ----

        static object Owner(View v)
        {
            var root = v.Root;
            lock (stack)
            {
                foreach (var p in popups) if (p.Window?.Decor == root) return p;
                foreach (var d in dialogs) if (d.Window.Decor == root) return d;
                var top = stack.LastOrDefault(a => a.state == Activity.State.Resumed);
                if (top != null && top.Window.Decor == root) return top;
            }
            return null;
        }

        static object Reach(View v)
        {
            if (v == null) throw new UserError("No such view");
            if (!v.IsShown) throw new UserError(v + " is not shown");
            var owner = Owner(v) ?? throw new UserError(v + " is not on the screen");
            if (!(owner is PopupWindow))
                foreach (var p in popups.ToList()) if (p.OutsideTouchable) p.Dismiss();
            var shown = ShownDialogs();
            if (owner is Activity && shown.Count > 0) throw new UserError(v + " is behind a dialog");
            if (owner is Dialog d && shown.Last() != d) throw new UserError(v + " is behind another dialog");
            return owner;
        }

        static bool Dispatch(object owner, MotionEvent e)
        {
            switch (owner)
            {
                case Activity a: return a.DispatchTouchEvent(e);
                case Dialog d: return d.DispatchTouchEvent(e);
                default: return ((PopupWindow)owner).Window.SuperDispatchTouchEvent(e);
            }
        }

        static (float, float) Center(View v)
        {
            var loc = new int[2];
            v.GetLocationInWindow(loc);
            return (loc[0] + v.Width / 2f, loc[1] + v.Height / 2f);
        }

        public static void Tap(View view) => Act(() =>
        {
            var owner = Reach(view);
            var (x, y) = Center(view);
            var down = new MotionEvent(MotionEventActions.Down, view, x, y);
            Dispatch(owner, down);
            Dispatch(owner, new MotionEvent(MotionEventActions.Up, view, x, y) { Consumer = down.Consumer });
        });

        public static void LongPress(View view) => Act(() =>
        {
            var owner = Reach(view);
            var (x, y) = Center(view);
            var down = new MotionEvent(MotionEventActions.Down, view, x, y);
            Dispatch(owner, down);
            var handled = false;
            for (var v = view; v != null && !handled; v = v.parent) handled = v.LongPress(view);
            Dispatch(owner, new MotionEvent(MotionEventActions.Up, view, x, y) { Consumer = down.Consumer, LongPressed = handled });
        });

        /// <summary>Types into a text box (replacing its text), or sets a number picker.</summary>
        public static void Type(View view, string text) => Act(() =>
        {
            Reach(view);
            switch (view)
            {
                case NumberPicker p: p.Pick(int.Parse(text)); break;
                case EditText e:
                    if (!e.Enabled) throw new UserError(view + " is disabled");
                    e.RequestFocus();
                    e.Text = text;
                    e.SetSelection(text.Length);
                    break;
                default: throw new UserError(view + " takes no text");
            }
        });

        /// <summary>Taps a check box or radio button if it is not already in the wanted state.</summary>
        public static void Check(View view, bool check)
        {
            var current = Run(() => view is CompoundButton c ? c.Checked : view is CheckedTextView t ? t.Checked : throw new UserError(view + " cannot be checked"));
            if (current != check) Tap(view);
        }

        /// <summary>Chooses an options menu item of the current activity by id name or title.</summary>
        public static void ChooseMenu(string item)
        {
            var chosen = Run(() =>
            {
                var a = CurrentActivity;
                var items = (a?.Menu as Views.Menu)?.Items ?? new List<Views.MenuItem>();
                return items.FirstOrDefault(i => i.IsVisible && (ResourceTable.IdName(i.ItemId) == item || i.Title == item)) ?? throw new UserError("No menu item " + item);
            });
            if (chosen.ActionView != null) Tap(chosen.ActionView);
            else Act(() => CurrentActivity.OnOptionsItemSelected(chosen));
        }

        public static void Back() => Act(() =>
        {
            var popup = popups.LastOrDefault(p => p.Background != null || p.Focusable);
            if (popup != null) { popup.Dismiss(); return; }
            var dialog = ShownDialogs().LastOrDefault();
            foreach (var action in new[] { KeyEventActions.Down, KeyEventActions.Up })
            {
                var e = new KeyEvent(action, Keycode.Back);
                if (dialog != null) dialog.DispatchKeyEvent(e);
                else CurrentActivity?.DispatchKeyEvent(e);
            }
        });

        /// <summary>Flings a list (list view, recycler view, scroll view) to its end; swipes a view pager to its next page.</summary>
        public static void ScrollToEnd(View view) => Act(() =>
        {
            Reach(view);
            switch (view)
            {
                case AbsListView l: l.ScrollToRow(int.MaxValue); break;
                case RecyclerView r: r.ScrollToEnd(); break;
                case Support.V4.View.ViewPager p: p.SetCurrentItem(p.CurrentItem + 1, true); break;   // a swipe: the next page
                default: view.ScrollTo(0, int.MaxValue / 2); break;
            }
        });

        /// <summary>Follows a link of the page a web view shows, by its text or address.</summary>
        public static void FollowLink(View webView, string link) => Act(() =>
        {
            Reach(webView);
            try { (webView as Webkit.WebView ?? throw new UserError(webView + " is no web view")).FollowLink(link); }
            catch (ArgumentException e) { throw new UserError(e.Message); }
        });

        /// <summary>Taps a posted notification: it goes (when auto-cancel) and its intent starts.</summary>
        public static void TapNotification(int id) => Act(() =>
        {
            var n = NotificationManager.Posted.FirstOrDefault(p => p.Key == id).Value ?? throw new UserError("No notification " + id);
            if (n.AutoCancel) NotificationManager.Instance.Cancel(id);
            if (n.ContentIntent != null) StartActivity(null, n.ContentIntent.Intent, -1);
        });

        public static void PullToRefresh(View view) => Act(() =>
        {
            Reach(view);
            (view as SwipeRefreshLayout ?? throw new UserError(view + " does not refresh")).PullToRefresh();
        });

        // ---- the screen ----

        public static string Render() => Run(() =>
        {
            var text = ScreenText.Render(Activities, ShownDialogs(), popups.Where(p => Windows().Contains(p.Window)).ToList(), Toasts.Skip(rendered).ToList(), Prompt, Errors);
            rendered = Toasts.Count;
            return text;
        });
    }

    /// <summary>A permission request waiting for the user's answer.</summary>
    public sealed class PermissionPrompt
    {
        internal PermissionPrompt(Activity activity, string[] permissions, string[] asked, int requestCode)
        {
            Activity = activity; Permissions = permissions; Asked = asked; RequestCode = requestCode;
        }

        public Activity Activity { get; }
        public string[] Permissions { get; }
        public string[] Asked { get; }
        public int RequestCode { get; }
    }
}
