// Stand-in for Android.App: Activity and Application with their lifecycles (driven by the host's activity manager), and the manifest attributes.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0, Ok = -1, FirstUser = 1,
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public Android.Views.SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public bool Debuggable { get; set; }
        public bool AllowBackup { get; set; }
        public bool LargeHeap { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataMimeType { get; set; }
    }

    public enum LaunchMode
    {
        Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3,
    }

    public class SuperNotCalledException : Android.Util.AndroidRuntimeException
    {
        public SuperNotCalledException(string message) : base(message) { }
    }

    public class ActivityNotFoundException : Android.Util.AndroidRuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public class Application : ContextWrapper
    {
        public Application() : base(null) { }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
        public virtual void OnLowMemory() { }
        public virtual void OnTrimMemory(TrimMemory level) { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
    }

    public enum TrimMemory
    {
        Complete = 80, Moderate = 60, Background = 40, UiHidden = 20, RunningCritical = 15, RunningLow = 10, RunningModerate = 5,
    }

    public class Activity : ContextThemeWrapper
    {
        Window window;
        internal bool superCalled, finishing, destroyed, resumed, stopped, stateSaved, started;
        internal Activity caller;
        internal int requestCode = -1;
        internal Result resultCode = Result.Canceled;
        internal Intent resultData;

        public Activity() : base(null, 0) { }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Intent Intent { get; set; }
        public Window Window => window ??= new Window(this);
        public Application Application => Device.Application;
        public virtual ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public bool IsFinishing => finishing;
        public bool IsDestroyed => destroyed;
        public bool IsChangingConfigurations { get; internal set; }
        public View CurrentFocus => window?.CurrentFocus;
        public string Title { get; set; }
        public Activity Parent => null;
        public ComponentName CallingActivity => caller == null || requestCode < 0 ? null : new ComponentName(caller.GetType());
        public Android.Views.SoftInput SoftInputMode { get => Window.Attributes.SoftInputMode; set => Window.SetSoftInputMode(value); }

        public void SetTitle(int titleId) => Title = GetString(titleId);

        protected virtual void OnCreate(Bundle savedInstanceState) => superCalled = true;
        protected virtual void OnPostCreate(Bundle savedInstanceState) => superCalled = true;
        protected virtual void OnStart() => superCalled = true;
        protected virtual void OnRestart() => superCalled = true;
        protected virtual void OnResume() => superCalled = true;
        protected virtual void OnPostResume() => superCalled = true;
        protected virtual void OnPause() => superCalled = true;
        protected virtual void OnStop() => superCalled = true;
        protected virtual void OnDestroy() => superCalled = true;
        protected virtual void OnNewIntent(Intent intent) { }
        /// <summary>
        /// This base body saves nothing, so a Recreate here brings no view state across. Android's
        /// onSaveInstanceState also stores the window's view hierarchy state, which
        /// onRestoreInstanceState puts back.
        /// </summary>
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();
        public virtual bool OnTouchEvent(MotionEvent e) => false;
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) => superCalled = true;
        public virtual void OnUserInteraction() { }
        /// <summary>
        /// Back calls OnBackPressed straight from the key-down event here. Android instead starts
        /// tracking the key on key-down and calls onBackPressed from onKeyUp, so a canceled press
        /// does nothing there.
        /// </summary>
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode != Keycode.Back)
                return false;
            OnBackPressed();
            return true;
        }

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
        public virtual void SetContentView(View view) => Window.SetContentView(view);
        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) => Window.SetContentView(view, @params);
        public View FindViewById(int id) => Window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)Window.FindViewById(id);

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
                action();
            else
                Looper.MainLooper.Post(action);
        }

        public void RunOnUiThread(Java.Lang.IRunnable action) => RunOnUiThread(action.Run);

        public override void StartActivity(Intent intent) => ActivityManager.StartActivity(this, intent, -1, null);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => ActivityManager.StartActivity(this, intent, requestCode, null);
        public void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);

        public void SetResult(Result resultCode) => SetResult(resultCode, null);
        public void SetResult(Result resultCode, Intent data)
        {
            this.resultCode = resultCode;
            resultData = data;
        }

        public virtual void Finish() => ActivityManager.Finish(this);
        /// <summary>
        /// Finishes every activity on the stack here, including any above this one. Android
        /// finishes only this activity and those directly below it in its task that share its
        /// affinity.
        /// </summary>
        public void FinishAffinity() => ActivityManager.FinishAll();
        public void Recreate() => ActivityManager.Recreate(this);
        /// <summary>
        /// Always returns true and moves nothing here. Android sends the task to the back, and
        /// returns false when nonRoot is false and this activity is not the task's root.
        /// </summary>
        public bool MoveTaskToBack(bool nonRoot) => true;
        public virtual void OverridePendingTransition(int enterAnim, int exitAnim) { }

        // Lifecycle steps as the activity manager runs them; each checks that overrides called through to the base.
        void Step(string name, Action call)
        {
            superCalled = false;
            call();
            if (!superCalled)
                throw new SuperNotCalledException("Activity " + GetType().FullName + " did not call through to super.on" + name + "()");
        }

        internal void PerformCreate(Bundle state)
        {
            Step("Create", () => OnCreate(state));
            Step("PostCreate", () => OnPostCreate(state));
        }

        internal void PerformStart(bool restart)
        {
            if (restart)
                Step("Restart", OnRestart);
            stopped = false;
            stateSaved = false;
            started = true;
            Step("Start", OnStart);
        }

        internal void PerformResume()
        {
            stateSaved = false;
            Step("Resume", OnResume);
            Step("PostResume", OnPostResume);
            resumed = true;
            if (!Window.Showing)
                Window.Attach();
            OnWindowFocusChanged(true);
        }

        internal void PerformPause()
        {
            resumed = false;
            OnWindowFocusChanged(false);
            Step("Pause", OnPause);
        }

        internal Bundle PerformStop()
        {
            var state = new Bundle();
            if (!finishing)
            {
                OnSaveInstanceState(state);
                stateSaved = true;
            }
            Step("Stop", OnStop);
            stopped = true;
            return state;
        }

        internal void PerformDestroy()
        {
            Step("Destroy", OnDestroy);
            destroyed = true;
            window?.Detach();
        }

        internal void PerformActivityResult(int code, Result result, Intent data) => OnActivityResult(code, result, data);
        internal void PerformNewIntent(Intent intent)
        {
            Intent = intent;
            OnNewIntent(intent);
        }

        internal bool Resumed => resumed;
        internal bool Stopped => stopped;
        internal bool StateSaved => stateSaved;
    }
}

namespace Android.Content
{
    public class ComponentName : Java.Lang.Object
    {
        internal ComponentName(Type type) { ClassName = type.FullName; }
        public string ClassName { get; }
        public string PackageName => Device.PackageName;
    }
}

namespace Android.Views
{
    public class ContextThemeWrapper : Android.Content.ContextWrapper
    {
        public ContextThemeWrapper(Android.Content.Context @base, int themeResId) : base(@base) { }
        protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
