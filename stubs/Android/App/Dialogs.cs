// Stand-in for Android.App dialogs: Dialog, AlertDialog with its Builder, ProgressDialog; shown dialogs are windows the host's screen dump lists.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        Window window;
        bool created;
        internal bool cancelable = true;
        IDialogInterfaceOnDismissListener dismissListener;
        IDialogInterfaceOnCancelListener cancelListener;

        public Dialog(Context context) : this(context, 0) { }
        /// <summary>
        /// The theme id is ignored in this stub, whereas Android applies it to the dialog's
        /// context.
        /// </summary>
        public Dialog(Context context, int themeResId) { Context = context; }
        protected Dialog(Context context, bool cancelable, EventHandler cancelHandler) : this(context, 0)
        {
            this.cancelable = cancelable;
            if (cancelHandler != null)
                CancelEvent += cancelHandler;
        }

        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; }
        public Window Window => window ??= new Window(Context);
        public Activity OwnerActivity { get; set; }
        public bool IsShowing { get; private set; }
        public LayoutInflater LayoutInflater => LayoutInflater.From(Context);
        public View CurrentFocus => window?.CurrentFocus;
        internal string TitleText { get; private set; }
        internal bool CanceledOnTouchOutside { get; private set; } = true;

        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
        public event EventHandler ShowEvent;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        public virtual void OnBackPressed()
        {
            if (cancelable)
                Cancel();
        }

        /// <summary>
        /// Always false in this stub; Android's default cancels a cancelable, showing dialog
        /// touched outside its window when CanceledOnTouchOutside is set, and returns true.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public void Create()
        {
            if (created)
                return;
            created = true;
            OnCreate(null);
        }

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
        public virtual void SetContentView(View view) => Window.SetContentView(view);
        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) => Window.SetContentView(view, @params);
        public View FindViewById(int id) => Window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)Window.FindViewById(id);
        public virtual void SetTitle(string title) => TitleText = title;
        public virtual void SetTitle(int titleId) => SetTitle(Context.GetString(titleId));
        public void SetCancelable(bool flag) => cancelable = flag;
        /// <summary>
        /// Only stored in this stub: OnTouchEvent never reads it, so touching outside never cancels
        /// the dialog.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) => CanceledOnTouchOutside = cancel;
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => dismissListener = listener;
        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => cancelListener = listener;
        public bool RequestWindowFeature(int featureId) => Window.RequestFeature((WindowFeatures)featureId);

        public virtual void Show()
        {
            if (IsShowing)
                return;
            if (!Looper.MainLooper.IsCurrentThread)
                throw new Java.Lang.RuntimeException("Can't create handler inside thread that has not called Looper.prepare()");
            var activity = ActivityManager.ActivityOf(Context);
            if (activity == null || activity.IsFinishing || activity.IsDestroyed)
                throw new WindowManagerBadTokenException("Unable to add window -- token null is not valid; is your activity running?");
            OwnerActivity ??= activity;
            Create();
            OnStart();
            IsShowing = true;
            Device.Dialogs.Add(this);
            Window.Attach();
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Hide()
        {
            if (window != null)
                window.Showing = false;
        }

        public virtual void Dismiss()
        {
            if (!Looper.MainLooper.IsCurrentThread)
            {
                Looper.MainLooper.Post(Dismiss);
                return;
            }
            if (!IsShowing)
                return;
            IsShowing = false;
            Device.Dialogs.Remove(this);
            Window.Detach();
            OnStop();
            dismissListener?.OnDismiss(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
            if (IsShowing)
            {
                cancelListener?.OnCancel(this);
                CancelEvent?.Invoke(this, EventArgs.Empty);
            }
            Dismiss();
        }

        // Removed with its activity, without the dismiss callbacks (Android's leaked window).
        internal void Leak()
        {
            IsShowing = false;
            Device.Dialogs.Remove(this);
            window?.Detach();
        }
    }

    public class AlertDialog : Dialog
    {
        readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        string message;
        View customView;
        internal IListAdapter adapter;
        internal EventHandler<DialogClickEventArgs> itemHandler;
        internal int checkedItem = -1;
        ListView list;

        protected AlertDialog(Context context) : base(context) { }
        protected AlertDialog(Context context, int themeResId) : base(context, themeResId) { }
        protected AlertDialog(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler) { }
        protected AlertDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        internal AlertDialog(Context context, bool builder) : base(context) { }

        public ListView ListView => list;

        public virtual void SetMessage(string message)
        {
            this.message = message;
            if (FindViewById(Android.Resource.Id.Message) is TextView t)
                t.Text = message;
        }

        public void SetView(View view) => customView = view;
        /// <summary>
        /// The icon is dropped in this stub; Android shows it beside the title.
        /// </summary>
        public void SetIcon(int resId) { }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => buttons[whichButton] = (text, handler);
        public void SetButton(DialogButtonType whichButton, string text, EventHandler<DialogClickEventArgs> handler) => buttons[(int)whichButton] = (text, handler);
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Positive, text, handler);
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Negative, text, handler);
        public void SetButton3(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Neutral, text, handler);

        /// <summary>
        /// Any value other than -1 or -2 looks up the neutral button here, whereas Android returns
        /// null for a value that names no button.
        /// </summary>
        public Button GetButton(int whichButton) => FindViewById<Button>(whichButton == -1 ? Android.Resource.Id.Button1 : whichButton == -2 ? Android.Resource.Id.Button2 : Android.Resource.Id.Button3);

        // Builds the standard alert layout: title, message, custom view or list, then the buttons.
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (Window.Content != null)
                return;
            var root = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            if (TitleText != null)
                root.AddView(new TextView(Context) { Id = Android.Resource.Id.Title, Text = TitleText });
            if (message != null)
                root.AddView(new TextView(Context) { Id = Android.Resource.Id.Message, Text = message });
            if (customView != null)
                root.AddView(customView);
            if (adapter != null)
            {
                list = new ListView(Context) { Id = Android.Resource.Id.List, Adapter = adapter };
                if (checkedItem >= 0)
                {
                    list.ChoiceMode = ChoiceMode.Single;
                    list.SetItemChecked(checkedItem, true);
                }
                list.ItemClick += (s, e) =>
                {
                    itemHandler?.Invoke(this, new DialogClickEventArgs(e.Position));
                    if (checkedItem < 0)
                        Dismiss();
                };
                root.AddView(list);
            }
            if (buttons.Count > 0)
            {
                var bar = new LinearLayout(Context) { Orientation = Orientation.Horizontal };
                foreach (var which in new[] { -2, -3, -1 })
                    if (buttons.TryGetValue(which, out var b))
                    {
                        var button = new Button(Context) { Id = which == -1 ? Android.Resource.Id.Button1 : which == -2 ? Android.Resource.Id.Button2 : Android.Resource.Id.Button3, Text = b.Text };
                        int w = which;
                        button.Click += (s, e) =>
                        {
                            b.Handler?.Invoke(this, new DialogClickEventArgs(w));
                            Dismiss();
                        };
                        bar.AddView(button);
                    }
                root.AddView(bar);
            }
            SetContentView(root);
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly List<Action<AlertDialog>> steps = new List<Action<AlertDialog>>();

            public Builder(Context context) { this.context = context; }
            /// <summary>
            /// The theme id is ignored in this stub, unlike Android, which builds the dialog with
            /// that theme.
            /// </summary>
            public Builder(Context context, int themeResId) : this(context) { }

            public Context Context => context;

            Builder Step(Action<AlertDialog> a)
            {
                steps.Add(a);
                return this;
            }

            string S(int id) => context.GetString(id);

            public Builder SetTitle(string title) => Step(d => d.SetTitle(title));
            public Builder SetTitle(int titleId) => SetTitle(S(titleId));
            public Builder SetMessage(string message) => Step(d => d.SetMessage(message));
            public Builder SetMessage(int messageId) => SetMessage(S(messageId));
            /// <summary>
            /// Ignored in this stub; Android sets the dialog's icon.
            /// </summary>
            public Builder SetIcon(int iconId) => this;
            public Builder SetView(View view) => Step(d => d.SetView(view));
            public Builder SetView(int layoutResId) => Step(d => d.SetView(LayoutInflater.From(context).Inflate(layoutResId, null)));
            public Builder SetCancelable(bool cancelable) => Step(d => d.SetCancelable(cancelable));
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(DialogButtonType.Positive, text, handler));
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(S(textId), handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(DialogButtonType.Negative, text, handler));
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(S(textId), handler);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(DialogButtonType.Neutral, text, handler));
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNeutralButton(S(textId), handler);
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => Step(d => d.SetOnDismissListener(listener));
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => Step(d => d.SetOnCancelListener(listener));

            public Builder SetAdapter(IListAdapter adapter, EventHandler<DialogClickEventArgs> handler) => Step(d => { d.adapter = adapter; d.itemHandler = handler; });
            public Builder SetAdapter(IListAdapter adapter, IDialogInterfaceOnClickListener listener) =>
                SetAdapter(adapter, (s, e) => listener?.OnClick((IDialogInterface)s, e.Which));
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) =>
                SetAdapter(new ArrayAdapter<string>(context, Android.Resource.Layout.SimpleListItem1, items), handler);
            public Builder SetItems(int itemsId, EventHandler<DialogClickEventArgs> handler) => SetItems(context.Resources.GetStringArray(itemsId), handler);
            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) =>
                Step(d => { d.adapter = new ArrayAdapter<string>(context, Android.Resource.Layout.SimpleListItemSingleChoice, items); d.itemHandler = handler; d.checkedItem = Math.Max(0, checkedItem); });

            public AlertDialog Create()
            {
                var d = new AlertDialog(context, true);
                foreach (var s in steps)
                    s(d);
                return d;
            }

            public AlertDialog Show()
            {
                var d = Create();
                d.Show();
                return d;
            }
        }
    }

    public enum ProgressDialogStyle
    {
        Spinner = 0, Horizontal = 1,
    }

    public class ProgressDialog : AlertDialog
    {
        ProgressBar bar;
        int max = 100, progress;

        public ProgressDialog(Context context) : base(context) { }
        public ProgressDialog(Context context, int theme) : base(context, theme) { }
        protected ProgressDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool Indeterminate { get; set; } = true;
        public ProgressDialogStyle Style { get; private set; }
        public void SetProgressStyle(ProgressDialogStyle style) => Style = style;

        public int Max
        {
            get => bar?.Max ?? max;
            set
            {
                max = value;
                if (bar != null)
                    bar.Max = value;
            }
        }

        public int Progress
        {
            get => bar?.Progress ?? progress;
            set
            {
                progress = value;
                if (bar != null)
                    bar.Progress = value;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            bar = new ProgressBar(Context) { Id = Android.Resource.Id.Progress, Indeterminate = Indeterminate || Style == ProgressDialogStyle.Spinner };
            bar.Max = max;
            bar.Progress = progress;
            SetView(bar);
            base.OnCreate(savedInstanceState);
        }

        public static ProgressDialog Show(Context context, string title, string message) => Show(context, title, message, true, false);
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate) => Show(context, title, message, indeterminate, false);
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate, bool cancelable)
        {
            var d = new ProgressDialog(context) { Indeterminate = indeterminate };
            if (!string.IsNullOrEmpty(title))
                d.SetTitle(title);
            d.SetMessage(message);
            d.SetCancelable(cancelable);
            d.Show();
            return d;
        }
    }
}
