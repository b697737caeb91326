// Stand-in for Android's activity manager: starts, finishes and recreates activities on the UI loop, keeps the back stack, and answers camera and gallery intents.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Host
{
    internal static class ActivityManager
    {
        internal static readonly List<Activity> Stack = new List<Activity>();
        internal static readonly List<string> ExternalIntents = new List<string>();

        internal static Activity Top => Stack.LastOrDefault();

        internal static Activity ActivityOf(Context context)
        {
            while (context != null && !(context is Activity) && context is ContextWrapper w && w.BaseContext != null)
                context = w.BaseContext;
            return context as Activity;
        }

        static void Post(Action action) => Looper.MainLooper.Post(action);

        internal static void StartActivity(Context from, Intent intent, int requestCode, object unused)
        {
            var caller = ActivityOf(from);
            var target = intent.Action == Intent.ActionChooser ? intent.GetParcelableExtra(Intent.ExtraIntent) as Intent ?? intent : intent;
            if (target.Component != null)
            {
                // Only the type is checked here, so any Activity subclass starts whether or not it
                // carries [Activity]. Android throws this exception for an activity that is not
                // declared in the manifest.
                if (!typeof(Activity).IsAssignableFrom(target.Component))
                    throw new ActivityNotFoundException("Unable to find explicit activity class {" + target.Component.FullName + "}; have you declared this activity in your AndroidManifest.xml?");
                if (requestCode >= 0 && caller == null)
                    throw new Java.Lang.IllegalStateException("startActivityForResult needs an activity");
                Post(() => Launch(caller, target, requestCode));
                return;
            }
            // Only image capture, pick, get-content, view and send are answered here, and any
            // other implicit action throws ActivityNotFoundException. Android resolves implicit
            // intents against any installed app that declares a matching filter.
            var kind = target.Action switch
            {
                Android.Provider.MediaStore.ActionImageCapture => "camera",
                Intent.ActionPick or Intent.ActionGetContent => "gallery",
                Intent.ActionView or Intent.ActionSend => "view",
                _ => null,
            };
            if (kind == null || caller == null)
                throw new ActivityNotFoundException("No Activity found to handle " + intent);
            Post(() => External(caller, target, requestCode, kind));
        }

        internal static void Launch(Activity caller, Intent intent, int requestCode)
        {
            var type = intent.Component;
            var attr = type.GetCustomAttribute<ActivityAttribute>();
            var toFinish = new List<Activity>();
            if ((intent.Flags & (ActivityFlags.NewTask | ActivityFlags.ClearTask)) == (ActivityFlags.NewTask | ActivityFlags.ClearTask))
                toFinish.AddRange(Stack);
            else if ((intent.Flags & ActivityFlags.ClearTop) != 0 || attr?.LaunchMode == LaunchMode.SingleTask)
            {
                int at = Stack.FindLastIndex(a => a.GetType() == type && !a.IsFinishing);
                if (at >= 0)
                {
                    toFinish.AddRange(Stack.Skip(at + 1));
                    if ((intent.Flags & ActivityFlags.SingleTop) != 0 || attr?.LaunchMode == LaunchMode.SingleTask)
                    {
                        foreach (var a in toFinish)
                            a.Finish();
                        var existing = Stack[at];
                        Post(() => existing.PerformNewIntent(intent));
                        return;
                    }
                    toFinish.Add(Stack[at]);
                }
            }
            if (((intent.Flags & ActivityFlags.SingleTop) != 0 || attr?.LaunchMode == LaunchMode.SingleTop) && Top?.GetType() == type && !Top.IsFinishing)
            {
                Top.PerformNewIntent(intent);
                return;
            }
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.caller = caller;
            activity.requestCode = requestCode;
            var prev = Top;
            if (prev != null && prev.Resumed)
                prev.PerformPause();
            Stack.Add(activity);
            activity.PerformCreate(null);
            if (!activity.IsFinishing)
            {
                activity.PerformStart(false);
                activity.PerformResume();
            }
            if (prev != null && !prev.Stopped && !prev.IsDestroyed && Stack.Contains(prev))
            {
                prev.PerformStop();
                if (prev.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                    prev.Finish();
            }
            foreach (var a in toFinish)
                a.Finish();
        }

        internal static void Finish(Activity activity)
        {
            if (activity.finishing)
                return;
            activity.finishing = true;
            Post(() => Complete(activity));
        }

        internal static void FinishAll()
        {
            foreach (var a in Stack.ToList())
                Finish(a);
        }

        static void Complete(Activity a)
        {
            if (!Stack.Contains(a))
                return;
            bool wasTop = a == Top;
            if (a.Resumed)
                a.PerformPause();
            Stack.Remove(a);
            var next = Top;
            bool deliver = a.caller != null && a.requestCode >= 0 && Stack.Contains(a.caller);
            if (wasTop && next != null)
            {
                if (next.Stopped)
                    next.PerformStart(true);
                if (deliver && a.caller == next)
                {
                    next.PerformActivityResult(a.requestCode, a.resultCode, a.resultData);
                    deliver = false;
                }
                if (!next.Resumed && !next.IsFinishing)
                    next.PerformResume();
            }
            if (deliver)
                a.caller.PerformActivityResult(a.requestCode, a.resultCode, a.resultData);
            if (a.started && !a.Stopped)
                a.PerformStop();
            a.PerformDestroy();
            LeakWindows(a);
        }

        internal static void Recreate(Activity a) => Post(() =>
        {
            int at = Stack.IndexOf(a);
            if (at < 0 || a.IsFinishing)
                return;
            bool top = a == Top;
            a.IsChangingConfigurations = true;
            if (a.Resumed)
                a.PerformPause();
            var state = a.PerformStop();
            a.PerformDestroy();
            LeakWindows(a);
            var fresh = (Activity)Activator.CreateInstance(a.GetType());
            fresh.Intent = a.Intent;
            fresh.caller = a.caller;
            fresh.requestCode = a.requestCode;
            Stack[at] = fresh;
            fresh.PerformCreate(state);
            fresh.PerformStart(false);
            if (top)
                fresh.PerformResume();
            else
                fresh.PerformStop();
        });

        // Dialogs and popups left open when their activity goes are removed without their callbacks.
        static void LeakWindows(Activity a)
        {
            foreach (var d in Device.Dialogs.ToList())
                if (ActivityOf(d.Context) == a)
                    d.Leak();
            foreach (var p in Device.Popups.ToList())
                if (ActivityOf(p.Context) == a)
                    p.Leak();
        }

        // Another app (camera, gallery, viewer) covers the caller and returns what the host was given.
        static void External(Activity caller, Intent intent, int requestCode, string kind)
        {
            if (caller.Resumed)
                caller.PerformPause();
            caller.PerformStop();
            Post(() =>
            {
                var result = Result.Canceled;
                Intent data = null;
                if (kind == "camera" && Device.NextCameraFile is string photo)
                {
                    Device.NextCameraFile = null;
                    var output = intent.GetParcelableExtra(Android.Provider.MediaStore.ExtraOutput) as Android.Net.Uri;
                    var path = ContentResolver.FilePath(output) ?? Path.Combine(Device.Folder("DCIM"), "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + Path.GetExtension(photo));
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.Copy(photo, path, true);
                    // Without EXTRA_OUTPUT, the result here carries a file Uri of the copied
                    // photo. Android camera apps instead return a small thumbnail Bitmap in the
                    // "data" extra.
                    if (output == null)
                        data = new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(path)));
                    result = Result.Ok;
                }
                else if (kind == "gallery" && Device.NextGalleryFile is string picked)
                {
                    Device.NextGalleryFile = null;
                    data = new Intent().SetData(Android.Net.Uri.Parse(Device.AddMedia(Path.GetFullPath(picked))));
                    result = Result.Ok;
                }
                else if (kind == "view")
                    ExternalIntents.Add(intent.Action + (intent.Data != null ? " " + intent.Data : "") + (intent.Type != null ? " " + intent.Type : ""));
                if (caller.IsDestroyed)
                    return;
                caller.PerformStart(true);
                if (requestCode >= 0)
                    caller.PerformActivityResult(requestCode, result, data);
                caller.PerformResume();
            });
        }

        internal static void Traverse()
        {
            Top?.Window.Traverse();
            foreach (var d in Device.Dialogs.ToList())
                d.Window.Traverse();
            foreach (var p in Device.Popups.ToList())
                p.Window?.Traverse();
        }

        internal static void Reset()
        {
            Stack.Clear();
            ExternalIntents.Clear();
        }
    }
}
