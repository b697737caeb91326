// Stand-in for the phone's user and screen: starts the app as Android does and runs the host's commands (screen, tap, type, item, child, back, wait, camera, gallery, scan, quit).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    public sealed class HostEngine : IDisposable
    {
        readonly Assembly app;
        readonly bool tablet;
        readonly TextWriter output;
        readonly List<Exception> errors = new List<Exception>();
        StringBuilder captured;
        Looper looper;
        int toastsShown, externalShown;

        public HostEngine(Assembly app, bool tablet, TextWriter output)
        {
            this.app = app;
            this.tablet = tablet;
            this.output = output ?? TextWriter.Null;
        }

        public TimeSpan WaitLimit { get; set; } = TimeSpan.FromSeconds(30);
        public IReadOnlyList<Exception> Errors => errors;
        public bool QuitRequested { get; private set; }
        public Activity TopActivity => ActivityManager.Top;

        public static Type FindLauncher(Assembly app) => SafeTypes(app).FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

        static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try
            {
                return a.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        void Print(string text)
        {
            lock (errors)
            {
                captured?.AppendLine(text);
                output.WriteLine(text);
            }
        }

        void Crash(Exception e)
        {
            while (e is TargetInvocationException t && t.InnerException != null)
                e = t.InnerException;
            lock (errors)
                errors.Add(e);
            Print("FATAL EXCEPTION: main\n" + e);
        }

        // Starts the app as Android does: the [Application] class, then the MainLauncher activity. False when there is no launcher.
        public bool Start()
        {
            var launcher = FindLauncher(app);
            if (launcher == null)
                return false;
            Device.Reset();
            ActivityManager.Reset();
            Work.Reset();
            Window.ResetTraversal();
            Device.IsTablet = tablet;
            Device.AppAssembly = app;
            Device.AppDir = Path.GetDirectoryName(app.Location);
            Device.PackageName = app.GetName().Name.ToLowerInvariant();
            foreach (var name in app.GetReferencedAssemblies())
            {
                try { Assembly.Load(name); }
                catch (Exception) { }
            }
            Device.Resources = new ResourceTable(app, Path.Combine(Device.AppDir, "Resources"), tablet);
            looper = new Looper("main") { Crash = Crash };
            Looper.MainLooper = looper;
            looper.Start();
            looper.Post(() =>
            {
                var appType = SafeTypes(app).FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null);
                // Xamarin creates the application class through its (IntPtr, JniHandleOwnership) constructor when it has no default one.
                var application = appType == null ? new Application()
                    : appType.GetConstructor(Type.EmptyTypes) != null ? (Application)Activator.CreateInstance(appType)
                    : (Application)Activator.CreateInstance(appType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer }, null);
                Device.Application = application;
                application.OnCreate();
                var intent = new Intent(application, launcher).SetAction(Intent.ActionMain).AddCategory(Intent.CategoryLauncher).AddFlags(ActivityFlags.NewTask);
                ActivityManager.Launch(null, intent, -1);
            });
            Settle(WaitLimit);
            return true;
        }

        public bool Settle(TimeSpan limit) => Work.Settle(limit);

        // Runs one command line on the UI thread, lets the app settle, and returns what the command printed.
        public string Run(string line)
        {
            lock (errors)
                captured = new StringBuilder();
            line = line.Trim();
            if (line.Length > 0 && !line.StartsWith("#"))
            {
                var parts = line.Split(' ', 2);
                var cmd = parts[0];
                var rest = parts.Length > 1 ? parts[1].Trim() : "";
                try
                {
                    Execute(cmd, rest);
                }
                catch (CommandException e)
                {
                    Print("error: " + e.Message);
                }
                catch (Exception e)
                {
                    Crash(e);
                }
            }
            lock (errors)
            {
                var text = captured.ToString();
                captured = null;
                return text;
            }
        }

        public void RunScript(TextReader input)
        {
            string line;
            while (!QuitRequested && (line = input.ReadLine()) != null)
                Run(line);
        }

        sealed class CommandException : Exception
        {
            public CommandException(string message) : base(message) { }
        }

        void OnUi(Action action) => looper.Invoke(action);

        T OnUi<T>(Func<T> f)
        {
            T result = default;
            looper.Invoke(() => result = f());
            return result;
        }

        void Execute(string cmd, string rest)
        {
            switch (cmd)
            {
                case "screen":
                    Print(Screen().TrimEnd('\n'));
                    return;
                case "wait":
                    if (!Settle(WaitLimit))
                        Print("wait: still busy after " + WaitLimit.TotalSeconds + " s");
                    return;
                case "quit":
                    QuitRequested = true;
                    return;
                case "camera":
                case "gallery":
                case "scan":
                    var file = Path.GetFullPath(rest);
                    if (!File.Exists(file))
                        throw new CommandException("no file " + rest);
                    if (cmd == "camera")
                        Device.NextCameraFile = file;
                    else if (cmd == "gallery")
                        Device.NextGalleryFile = file;
                    else
                        Device.NextScanFile = file;
                    return;
                case "tap":
                    OnUi(() => Tap(FindVisible(rest, true)));
                    break;
                case "type":
                    {
                        var p = rest.Split(' ', 2);
                        OnUi(() =>
                        {
                            var view = FindVisible(p[0], true);
                            if (!(view is EditText edit))
                                throw new CommandException(p[0] + " is a " + view.GetType().Name + ", not an EditText");
                            if (!edit.Enabled)
                                throw new CommandException(p[0] + " is disabled");
                            edit.RequestFocus();
                            // The whole text replaces what was there in one assignment, while a
                            // user on Android types it in edit by edit.
                            edit.Text = p.Length > 1 ? p[1] : "";
                            edit.SetSelection(edit.Length());
                        });
                        break;
                    }
                case "item":
                    {
                        var p = rest.Split(' ');
                        if (p.Length != 2 || !int.TryParse(p[1], out int n))
                            throw new CommandException("usage: item ID N");
                        OnUi(() => Item(FindVisible(p[0], false), n));
                        break;
                    }
                case "child":
                    {
                        var p = rest.Split(' ');
                        if (p.Length != 3 || !int.TryParse(p[1], out int g) || !int.TryParse(p[2], out int c))
                            throw new CommandException("usage: child ID G C");
                        OnUi(() => Child(FindVisible(p[0], false), g, c));
                        break;
                    }
                case "back":
                    OnUi(Back);
                    break;
                default:
                    throw new CommandException("unknown command " + cmd);
            }
            Settle(WaitLimit);
        }

        // Windows from the top down: popups, dialogs, the activity. A touch reaches only the top dialog (dialogs are modal).
        List<(string Title, Window Window, object Owner)> Windows(bool touchable)
        {
            var list = new List<(string, Window, object)>();
            var top = ActivityManager.Top;
            foreach (var p in Device.Popups.AsEnumerable().Reverse())
                if (p.Window != null && ActivityManager.ActivityOf(p.Context) == top)
                    list.Add(("Popup " + p.GetType().Name, p.Window, p));
            foreach (var dialog in Dialogs().Reverse().Take(touchable ? 1 : int.MaxValue))
                list.Add(("Dialog " + dialog.GetType().Name + (dialog.TitleText != null ? " \"" + dialog.TitleText + "\"" : ""), dialog.Window, dialog));
            if ((!touchable || !Dialogs().Any()) && top is Activity a)
                list.Add(("Activity " + a.GetType().Name, a.Window, a));
            return list;
        }

        // Dialogs show over their own activity only.
        static IEnumerable<Dialog> Dialogs() => Device.Dialogs.Where(d => ActivityManager.ActivityOf(d.Context) == ActivityManager.Top).ToList();

        static IEnumerable<View> Shown(View v)
        {
            if (v.Visibility != ViewStates.Visible)
                yield break;
            yield return v;
            if (v is ViewGroup g)
                foreach (var c in g.VisibleChildren.ToList())
                    foreach (var d in Shown(c))
                        yield return d;
        }

        View FindVisible(string key, bool byText)
        {
            ActivityManager.Traverse();
            int id = Device.Resources.IdByName(key);
            foreach (var (_, window, _) in Windows(true))
                foreach (var v in Shown(window.decor))
                    if (id != 0 && v.Id == id)
                        return v;
            if (byText)
                foreach (var (_, window, _) in Windows(true))
                    foreach (var v in Shown(window.decor))
                        if ((v is TextView t && (t.Text == key || t.Text.Length == 0 && t.Hint == key)) || v.ContentDescription == key)
                            return v;
            throw new CommandException("no visible view " + (byText ? "with id or text " : "with id ") + key);
        }

        // A tap: the touch goes to the view under the finger and bubbles up until a view consumes it, as Android dispatches it.
        void Tap(View target)
        {
            var popup = Device.Popups.FirstOrDefault(p => p.Window == target.AttachedWindow);
            if (popup == null)
                foreach (var p in Device.Popups.AsEnumerable().Reverse().ToList())
                    if (p.Focusable || p.OutsideTouchable)
                    {
                        p.Dismiss();
                        if (p.Focusable)
                            return;
                    }
            // Both events carry position 0,0 and go straight to the target, so no hit-testing
            // happens and no parent's OnInterceptTouchEvent can take the gesture, unlike Android,
            // which dispatches from the window root down.
            var down = MotionEvent.Obtain(SystemClock.UptimeMillis(), SystemClock.UptimeMillis(), MotionEventActions.Down, 0, 0, 0);
            var up = MotionEvent.Obtain(down.DownTime, SystemClock.UptimeMillis(), MotionEventActions.Up, 0, 0, 0);
            down.Target = up.Target = target;
            ActivityManager.Top?.OnUserInteraction();
            for (var v = target; v != null; v = v.parent)
            {
                if (v.DispatchTouchListener(down))
                {
                    v.DispatchTouchListener(up);
                    return;
                }
                if (v.OnTouchEvent(down))
                {
                    v.OnTouchEvent(up);
                    return;
                }
            }
            var dialog = Device.Dialogs.FirstOrDefault(d => d.Window == target.AttachedWindow);
            if (dialog != null)
            {
                dialog.OnTouchEvent(down);
                dialog.OnTouchEvent(up);
            }
            else if (ActivityManager.Top is Activity a && a.Window == target.AttachedWindow)
            {
                a.OnTouchEvent(down);
                a.OnTouchEvent(up);
            }
        }

        void Item(View view, int n)
        {
            if (!(view is AdapterView list))
                throw new CommandException(Device.Resources.IdName(view.Id) + " is a " + view.GetType().Name + ", not a list");
            if (list is AbsSpinner spinner)
            {
                if (n < 0 || n >= spinner.Count)
                    throw new CommandException("no item " + n + " in " + Device.Resources.IdName(view.Id));
                // The item is chosen directly, without the dropdown a user on Android has to open
                // first.
                spinner.SetSelection(n);
                return;
            }
            list.Materialize(false);
            int i = list.positions.IndexOf(n);
            if (i < 0)
                throw new CommandException("no item " + n + " in " + Device.Resources.IdName(view.Id));
            var row = list.GetChildAt(i);
            if (!list.Enabled)
                return;
            ((AbsListView)list).ClickRow(row);
        }

        void Child(View view, int g, int c)
        {
            if (!(view is ExpandableListView list))
                throw new CommandException(Device.Resources.IdName(view.Id) + " is a " + view.GetType().Name + ", not an expandable list");
            if (!list.IsGroupExpanded(g))
            {
                var groupRow = list.RowFor(g, -1) ?? throw new CommandException("no group " + g);
                list.ClickGroup(groupRow, g);
            }
            var row = list.RowFor(g, c) ?? throw new CommandException("no child " + c + " in group " + g + " (is the group expanded?)");
            list.ClickRow(row);
        }

        void Back()
        {
            var dialog = Dialogs().LastOrDefault();
            if (dialog != null)
            {
                dialog.OnBackPressed();
                return;
            }
            var popup = Device.Popups.LastOrDefault(p => p.Focusable);
            if (popup != null)
            {
                popup.Dismiss();
                return;
            }
            // Only a key-down is sent, while Android also delivers the matching key-up, on which a
            // default Activity handles back.
            ActivityManager.Top?.OnKeyDown(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back));
        }

        public View FindView(string idName) => OnUi(() =>
        {
            try
            {
                return FindVisible(idName, false);
            }
            catch (CommandException)
            {
                return null;
            }
        });

        // The visible screen as an indented view tree, then the toasts and outside apps started since the last dump.
        public string Screen() => OnUi(() =>
        {
            ActivityManager.Traverse();
            var sb = new StringBuilder();
            var windows = Windows(false);
            windows.Reverse();
            if (windows.Count == 0)
                sb.AppendLine("(no activity)");
            foreach (var (title, window, _) in windows)
            {
                sb.AppendLine(title);
                foreach (var v in window.contentParent.VisibleChildren)
                    Dump(sb, v, 1, null);
            }
            lock (Device.Toasts)
            {
                foreach (var t in Device.Toasts.Skip(toastsShown))
                    sb.AppendLine("Toast \"" + t + "\"");
                toastsShown = Device.Toasts.Count;
            }
            foreach (var e in ActivityManager.ExternalIntents.Skip(externalShown))
                sb.AppendLine("Started " + e);
            externalShown = ActivityManager.ExternalIntents.Count;
            if (Device.KeyboardShown)
                sb.AppendLine("Keyboard shown");
            return sb.ToString();
        });

        static string Quote(string s) => "\"" + s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\"", "\\\"") + "\"";

        static void Dump(StringBuilder sb, View v, int depth, string prefix)
        {
            sb.Append(new string(' ', depth * 2));
            if (prefix != null)
                sb.Append(prefix).Append(' ');
            sb.Append(v.GetType().Name);
            if (Device.Resources.IdName(v.Id) is string id)
                sb.Append(" #").Append(id);
            if (v is TextView t)
            {
                bool password = (t.InputType & InputTypes.MaskVariation) == InputTypes.TextVariationPassword
                    || (t.InputType & InputTypes.MaskVariation) == InputTypes.TextVariationWebPassword || (t.InputType & InputTypes.MaskClass) == InputTypes.ClassNumber && (t.InputType & InputTypes.MaskVariation) == InputTypes.NumberVariationPassword;
                if (t.Text.Length > 0)
                    sb.Append(' ').Append(Quote(password ? new string('•', t.Text.Length) : t.Text));
                else if (t.Hint != null)
                    sb.Append(" hint=").Append(Quote(t.Hint));
            }
            if (v is ImageView iv && iv.Drawable?.Source != null)
                sb.Append(" src=").Append(iv.Drawable.Source);
            if ((v as CompoundButton)?.Checked == true || (v as CheckedTextView)?.Checked == true)
                sb.Append(" [checked]");
            if (v.Selected)
                sb.Append(" [selected]");
            if (v.IsFocused)
                sb.Append(" [focused]");
            if (!v.Enabled)
                sb.Append(" [disabled]");
            if (v is ProgressBar pb && !pb.Indeterminate)
                sb.Append(" progress=").Append(pb.Progress).Append('/').Append(pb.Max);
            if (v.Visibility != ViewStates.Visible)
            {
                sb.AppendLine(v.Visibility == ViewStates.Gone ? " (gone)" : " (invisible)");
                return;
            }
            if (v.parent is DrawerLayout d && DrawerLayout.IsDrawer(v) && !d.IsDrawerOpen(v))
            {
                sb.AppendLine(" (closed drawer)");
                return;
            }
            sb.AppendLine();
            if (!(v is ViewGroup g))
                return;
            var kids = v is DrawerLayout ? g.children : g.VisibleChildren;
            foreach (var c in kids.ToList())
                Dump(sb, c, depth + 1, v is AdapterView list ? RowLabel(list, c) : null);
        }

        static string RowLabel(AdapterView list, View row)
        {
            if (list is ExpandableListView e)
            {
                int i = e.children.IndexOf(row);
                var key = e.RowKey(i);
                return key.Child < 0 ? "[g" + key.Group + "]" : "[g" + key.Group + " c" + key.Child + "]";
            }
            return "[" + list.PositionOf(row) + "]";
        }

        public void Dispose()
        {
            looper?.Quit();
            if (Looper.MainLooper == looper)
                Looper.MainLooper = null;
        }
    }
}
