// Stand-in for the Android.Widget text and button views: TextView, EditText, Button, CheckedTextView, compound buttons, RadioGroup, ImageView, ProgressBar.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";
        List<ITextWatcher> watchers;
        SpannableStringBuilder editable;

        public TextView(Context context) : base(context) { Init(); }
        public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init();
            if (!(attrs is XmlAttributeSet a))
                return;
            text = a.Text("text") ?? "";
            Hint = a.Text("hint");
            // A textColor or textColorHint written as an @ reference keeps the default color in
            // this stub; Android resolves the referenced color or color state list.
            if (a.Text("textColor") is string c && !c.StartsWith("@"))
                CurrentTextColor = ResourceTable.ParseColor(c);
            if (a.Text("textColorHint") is string hc && !hc.StartsWith("@"))
                CurrentHintTextColor = ResourceTable.ParseColor(hc);
            textSizePx = a.Dimension("textSize") ?? textSizePx;
            Gravity = Android.Widget.Gravity.Parse(a.Text("gravity")) is var g && g != 0 ? g : Gravity;
            if (a.Text("inputType") is string it)
                InputType = ParseInputType(it);
            if (a.Bool("password") == true)
                InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
            if (a.Bool("singleLine") == true)
                MaxLines = 1;
            if (a.Text("lines") is string lines)
                MaxLines = int.Parse(lines, CultureInfo.InvariantCulture);
            if (a.Text("maxLines") is string max)
                MaxLines = int.Parse(max, CultureInfo.InvariantCulture);
            if (a.Text("textStyle") is string style)
                Typeface = Typeface.DefaultFromStyle((style.Contains("bold") ? TypefaceStyle.Bold : 0) | (style.Contains("italic") ? TypefaceStyle.Italic : 0));
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Init(); }

        void Init()
        {
            if (textSizePx == 0)
                textSizePx = 14 * Device.Density;
        }

        static InputTypes ParseInputType(string text)
        {
            InputTypes t = 0;
            foreach (var part in text.Split('|'))
                t |= part.Trim() switch
                {
                    "text" => InputTypes.ClassText, "textPassword" => InputTypes.ClassText | InputTypes.TextVariationPassword,
                    "textVisiblePassword" => InputTypes.ClassText | InputTypes.TextVariationVisiblePassword,
                    "textEmailAddress" => InputTypes.ClassText | InputTypes.TextVariationEmailAddress,
                    "textPersonName" => InputTypes.ClassText | InputTypes.TextVariationPersonName, "textUri" => InputTypes.ClassText | InputTypes.TextVariationUri,
                    "textMultiLine" => InputTypes.ClassText | InputTypes.TextFlagMultiLine, "textCapSentences" => InputTypes.ClassText | InputTypes.TextFlagCapSentences,
                    "textCapWords" => InputTypes.ClassText | InputTypes.TextFlagCapWords, "textNoSuggestions" => InputTypes.ClassText | InputTypes.TextFlagNoSuggestions,
                    "number" => InputTypes.ClassNumber, "numberDecimal" => InputTypes.ClassNumber | InputTypes.NumberFlagDecimal,
                    "numberPassword" => InputTypes.ClassNumber | InputTypes.NumberVariationPassword, "phone" => InputTypes.ClassPhone,
                    "date" => InputTypes.ClassDatetime | InputTypes.DatetimeVariationDate, "datetime" => InputTypes.ClassDatetime,
                    _ => 0,
                };
            return t;
        }

        public string Text
        {
            get => text;
            set => SetTextInternal(value ?? "");
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get => this is EditText ? EditableText : new SpannableString(text);
            set => SetTextInternal(value?.ToString() ?? "");
        }

        public IEditable EditableText
        {
            get
            {
                if (editable == null || editable.ToString() != text)
                    editable = new SpannableStringBuilder(text) { Changed = SetTextInternal };
                return editable;
            }
        }

        public int Length() => text.Length;
        public string Hint { get; set; }
        public int CurrentTextColor { get; private set; } = unchecked((int)0xDE000000);
        public int CurrentHintTextColor { get; private set; } = unchecked((int)0x61000000);
        float textSizePx;
        public float TextSize { get => textSizePx; set => textSizePx = value * Device.Density; }
        public Typeface Typeface { get; set; }
        public virtual GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;
        public virtual InputTypes InputType { get; set; }
        public int MaxLines { get; set; } = int.MaxValue;
        public string Error { get; set; }

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public void AddTextChangedListener(ITextWatcher watcher) => (watchers ??= new List<ITextWatcher>()).Add(watcher);
        public void RemoveTextChangedListener(ITextWatcher watcher) => watchers?.Remove(watcher);

        // Setting text runs the text watchers as Android does: before, on, after.
        void SetTextInternal(string value)
        {
            var old = text;
            bool watched = watchers != null || BeforeTextChanged != null || TextChanged != null || AfterTextChanged != null;
            if (watched)
            {
                var oldSeq = new SpannableString(old);
                foreach (var w in watchers?.ToList() ?? new List<ITextWatcher>())
                    w.BeforeTextChanged(oldSeq, 0, old.Length, value.Length);
                BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, 0, old.Length, value.Length));
            }
            text = value;
            if (watched)
            {
                var seq = new SpannableString(value);
                foreach (var w in watchers?.ToList() ?? new List<ITextWatcher>())
                    w.OnTextChanged(seq, 0, old.Length, value.Length);
                TextChanged?.Invoke(this, new TextChangedEventArgs(value, 0, old.Length, value.Length));
                var ed = EditableText;
                foreach (var w in watchers?.ToList() ?? new List<ITextWatcher>())
                    w.AfterTextChanged(ed);
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(ed));
            }
            RequestLayout();
        }

        public void SetText(string text, BufferType type) => Text = text;
        public void SetText(Java.Lang.ICharSequence text, BufferType type) => TextFormatted = text;
        public void SetText(int resid) => Text = Context.Resources.GetString(resid);
        /// <summary>
        /// Append replaces the whole text through Text in this stub, so watchers see start 0 with
        /// the whole old text replaced; Android appends to its buffer and reports only the added
        /// span, starting at the old length.
        /// </summary>
        public void Append(string text) => Text = this.text + text;
        public void SetHint(int resid) => Hint = Context.Resources.GetString(resid);
        public void SetTextColor(Color color) => CurrentTextColor = color.ToArgb();
        public void SetHintTextColor(Color color) => CurrentHintTextColor = color.ToArgb();
        public void SetTextSize(ComplexUnitType unit, float size) => textSizePx = TypedValue.ApplyDimension(unit, size, new DisplayMetrics());
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = style == TypefaceStyle.Normal || tf == null ? tf ?? Typeface.DefaultFromStyle(style) : Typeface.Create(tf, style);
        public void SetTypeface(Typeface tf) => Typeface = tf;
        public void SetSingleLine() => SetSingleLine(true);
        public void SetSingleLine(bool singleLine) => MaxLines = singleLine ? 1 : int.MaxValue;
        public void SetLines(int lines) => MaxLines = lines;
        public void SetMaxLines(int maxlines) => MaxLines = maxlines;
        /// <summary>
        /// This stub reads only android:textColor and android:textSize from the style, and skips a
        /// color that resolves to an @ reference; Android's setTextAppearance also applies other
        /// style items, such as textStyle, typeface and the hint and link colors.
        /// </summary>
        public void SetTextAppearance(Context context, int resId)
        {
            foreach (var (name, value) in Device.Resources.StyleItems("@style/" + Device.Resources.Lookup(resId).Name))
            {
                var v = Device.Resources.Resolve(value);
                if (name == "android:textColor" && v != null && !v.StartsWith("@"))
                    CurrentTextColor = ResourceTable.ParseColor(v);
                else if (name == "android:textSize" && v != null)
                    textSizePx = ResourceTable.ParseDimension(v, Device.Density);
            }
        }

        public void SetError(string error) => Error = error;

        public void OnEditorAction(ImeAction actionCode)
        {
            var args = new EditorActionEventArgs(false, actionCode, null);
            EditorAction?.Invoke(this, args);
            if (!args.Handled && actionCode == ImeAction.Next)
                FocusNext();
            else if (!args.Handled && actionCode == ImeAction.Done)
                InputMethodManager.Instance.HideSoftInputFromWindow(WindowToken, HideSoftInputFlags.None);
        }

        void FocusNext()
        {
            var all = new List<View>();
            void Walk(View v)
            {
                if (v.Visibility != ViewStates.Visible)
                    return;
                if (v.Focusable && v.Enabled)
                    all.Add(v);
                if (v is ViewGroup g)
                    foreach (var c in g.VisibleChildren)
                        Walk(c);
            }
            Walk(RootView);
            int i = all.IndexOf(this);
            if (i >= 0 && i + 1 < all.Count)
                all[i + 1].RequestFocus();
        }

        public enum BufferType
        {
            Normal = 0, Spannable = 1, Editable = 2,
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Init(); }
        public EditText(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init();
            if ((attrs as XmlAttributeSet)?.Bool("focusable") == false)
                Focusable = FocusableInTouchMode = false;
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Init(); }

        void Init()
        {
            Focusable = FocusableInTouchMode = Clickable = true;
            if (InputType == 0)
                InputType = InputTypes.ClassText;
        }

        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }
        /// <summary>
        /// Any index is accepted and stored in this stub, even one past the text; Android throws
        /// IndexOutOfBoundsException when the selection lies outside the text.
        /// </summary>
        public void SetSelection(int index) => SelectionStart = SelectionEnd = index;
        public void SetSelection(int start, int stop) { SelectionStart = start; SelectionEnd = stop; }
        public void SelectAll() => SetSelection(0, Length());
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Init(); }
        public Button(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init();
            if ((attrs as XmlAttributeSet)?.Bool("clickable") == false)
                Clickable = false;
        }

        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Init(); }

        void Init()
        {
            Clickable = Focusable = true;
            Gravity = GravityFlags.Center;
        }
    }

    public class CheckedTextView : TextView
    {
        public CheckedTextView(Context context) : base(context) { }
        public CheckedTextView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public CheckedTextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
        public CheckedTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Checked = (attrs as XmlAttributeSet)?.Bool("checked") ?? false;
        }

        protected CheckedTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual bool Checked { get; set; }
        public Drawable CheckMarkDrawable { get; private set; }
        public virtual void Toggle() => Checked = !Checked;
        public void SetCheckMarkDrawable(Drawable d) => CheckMarkDrawable = d;
        public void SetCheckMarkDrawable(int resId) => CheckMarkDrawable = resId == 0 ? null : Drawable.FromResource(resId);
    }

    public abstract class CompoundButton : Button
    {
        bool isChecked, broadcasting;
        internal Action<CompoundButton, bool> GroupHook;

        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
        public CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (attrs is XmlAttributeSet a)
            {
                isChecked = a.Bool("checked") ?? false;
                if (a.Android("button") is string b)
                    ButtonDrawable = b == "@null" ? null : Drawable.FromValue(b);
            }
            Gravity = GravityFlags.Start | GravityFlags.CenterVertical;
        }

        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        IOnCheckedChangeListener listener;

        public Drawable ButtonDrawable { get; private set; }

        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                if (broadcasting)
                    return;
                broadcasting = true;
                try
                {
                    listener?.OnCheckedChanged(this, value);
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                    GroupHook?.Invoke(this, value);
                }
                finally
                {
                    broadcasting = false;
                }
            }
        }

        public virtual void Toggle() => Checked = !Checked;
        public void SetOnCheckedChangeListener(IOnCheckedChangeListener l) => listener = l;
        public virtual void SetButtonDrawable(Drawable d) => ButtonDrawable = d;
        public virtual void SetButtonDrawable(int resid) => ButtonDrawable = resid == 0 ? null : Drawable.FromResource(resid);

        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public interface IOnCheckedChangeListener : IJavaObject
        {
            void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        // A radio button is only ever checked by a tap, never unchecked.
        public override void Toggle()
        {
            if (!Checked)
                base.Toggle();
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Switch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string TextOn { get; set; } = "ON";
        public string TextOff { get; set; } = "OFF";
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }
        public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ToggleButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ToggleButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string TextOn { get; set; } = "ON";
        public string TextOff { get; set; } = "OFF";
    }

    public class RadioGroup : LinearLayout
    {
        int checkedId = View.NoId;
        bool protect;
        static int nextId = 0x00ffff00;

        public RadioGroup(Context context) : base(context) { Orientation = Orientation.Vertical; }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if ((attrs as XmlAttributeSet)?.Text("orientation") == null)
                Orientation = Orientation.Vertical;
            if ((attrs as XmlAttributeSet)?.Android("checkedButton") is string id)
                checkedId = Device.Resources.RefId(id);
        }

        protected RadioGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        IOnCheckedChangeListener listener;

        public int CheckedRadioButtonId => checkedId;
        public void SetOnCheckedChangeListener(IOnCheckedChangeListener l) => listener = l;

        public override void OnViewAdded(View child)
        {
            base.OnViewAdded(child);
            if (!(child is RadioButton rb))
                return;
            if (rb.Id == View.NoId)
                rb.Id = nextId++;
            rb.GroupHook = OnChildChecked;
            if (rb.Checked)
            {
                protect = true;
                if (checkedId != View.NoId && checkedId != rb.Id)
                    SetChecked(checkedId, false);
                protect = false;
                SetCheckedId(rb.Id);
            }
            else if (checkedId == rb.Id)
                SetChecked(rb.Id, true);
        }

        public override void OnViewRemoved(View child)
        {
            if (child is RadioButton rb)
                rb.GroupHook = null;
            base.OnViewRemoved(child);
        }

        void OnChildChecked(CompoundButton button, bool isChecked)
        {
            if (protect || !isChecked)
                return;
            protect = true;
            if (checkedId != View.NoId && checkedId != button.Id)
                SetChecked(checkedId, false);
            protect = false;
            SetCheckedId(button.Id);
        }

        void SetChecked(int id, bool value)
        {
            if (FindViewById(id) is RadioButton rb)
                rb.Checked = value;
        }

        void SetCheckedId(int id)
        {
            checkedId = id;
            listener?.OnCheckedChanged(this, id);
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        public void Check(int id)
        {
            if (id != View.NoId && id == checkedId)
                return;
            if (checkedId != View.NoId)
                SetChecked(checkedId, false);
            if (id != View.NoId)
                SetChecked(id, true);
            SetCheckedId(id);
        }

        public void ClearCheck() => Check(View.NoId);

        public interface IOnCheckedChangeListener : IJavaObject
        {
            void OnCheckedChanged(RadioGroup group, int checkedId);
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }
    }

    public class ImageView : View
    {
        Drawable drawable;

        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (!(attrs is XmlAttributeSet a))
                return;
            if ((a.Android("src") ?? a.Custom("srcCompat")) is string src)
                drawable = Drawable.FromValue(src);
            AdjustViewBounds = a.Bool("adjustViewBounds") ?? false;
            if (a.Text("scaleType") is string st)
                scaleType = ScaleType.Parse(st);
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        ScaleType scaleType;
        public Drawable Drawable => drawable;
        public bool AdjustViewBounds { get; set; }
        public int ImageAlpha { get; set; } = 255;
        public ColorFilter ColorFilter { get; private set; }
        public Android.Net.Uri ImageUri { get; private set; }

        public virtual void SetImageDrawable(Drawable d)
        {
            drawable = d;
            ImageUri = null;
            RequestLayout();
        }

        public virtual void SetImageBitmap(Bitmap bm) => SetImageDrawable(bm == null ? null : new BitmapDrawable(Context.Resources, bm) { Source = "bitmap " + bm.Width + "x" + bm.Height });
        public virtual void SetImageResource(int resId) => SetImageDrawable(resId == 0 ? null : Drawable.FromResource(resId));

        // file:// and content:// load the file; a bare path loads the file as Drawable.createFromPath does; android.resource://package/id loads the resource; a missing file leaves the view empty, as on a device.
        public virtual void SetImageURI(Android.Net.Uri uri)
        {
            Drawable d = null;
            if (uri != null)
            {
                if (uri.Scheme == "android.resource")
                {
                    var last = uri.LastPathSegment;
                    int id = int.TryParse(last, out int n) ? n : Device.Resources.GetId(uri.PathSegments.Count > 1 ? uri.PathSegments[0] : "drawable", last);
                    if (id != 0)
                        d = Drawable.FromResource(id);
                }
                else if ((uri.Scheme == null ? uri.ToString() : ContentResolver.FilePath(uri)) is string path && System.IO.File.Exists(path))
                    d = new BitmapDrawable(path) { Source = System.IO.Path.GetFileName(path) };
                else
                    Android.Util.Log.W("ImageView", "Unable to open content: " + uri);
            }
            SetImageDrawable(d);
            ImageUri = uri;
        }

        public void SetScaleType(ScaleType scaleType) => this.scaleType = scaleType;
        /// <summary>
        /// This returns null until a scale type is set or parsed from XML, and an unknown XML name
        /// also gives null; Android's ImageView starts at FIT_CENTER.
        /// </summary>
        public ScaleType GetScaleType() => scaleType;
        public void SetColorFilter(Color color) => ColorFilter = new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop);
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);
        public void ClearColorFilter() => ColorFilter = null;
        /// <summary>
        /// Both maximums are ignored in this stub; Android stores them and uses them to limit
        /// measuring when adjustViewBounds is on.
        /// </summary>
        public void SetMaxHeight(int maxHeight) { }
        public void SetMaxWidth(int maxWidth) { }
        public void SetAdjustViewBounds(bool adjustViewBounds) => AdjustViewBounds = adjustViewBounds;

        public sealed class ScaleType : Java.Lang.Object
        {
            readonly string name;
            ScaleType(string name) { this.name = name; }
            public static ScaleType Center { get; } = new ScaleType("center");
            public static ScaleType CenterCrop { get; } = new ScaleType("centerCrop");
            public static ScaleType CenterInside { get; } = new ScaleType("centerInside");
            public static ScaleType FitCenter { get; } = new ScaleType("fitCenter");
            public static ScaleType FitXy { get; } = new ScaleType("fitXY");
            public static ScaleType FitStart { get; } = new ScaleType("fitStart");
            public static ScaleType FitEnd { get; } = new ScaleType("fitEnd");
            public static ScaleType Matrix { get; } = new ScaleType("matrix");
            internal static ScaleType Parse(string s) => new[] { Center, CenterCrop, CenterInside, FitCenter, FitXy, FitStart, FitEnd, Matrix }.FirstOrDefault(t => t.name == s);
            public override string ToString() => name;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = Focusable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = Focusable = true; }
        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ProgressBar : View
    {
        int progress, secondary, max = 100;

        public ProgressBar(Context context) : base(context) { Indeterminate = true; }
        public ProgressBar(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            var a = attrs as XmlAttributeSet;
            var style = (string)a?.Element.Attribute("style") ?? "";
            Indeterminate = a?.Bool("indeterminate") ?? !style.Contains("Horizontal");
            if (a?.Text("max") is string m)
                max = int.Parse(m, CultureInfo.InvariantCulture);
            if (a?.Text("progress") is string p)
                Progress = int.Parse(p, CultureInfo.InvariantCulture);
        }

        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool Indeterminate { get; set; }
        public Drawable ProgressDrawable { get; set; }
        public Drawable IndeterminateDrawable { get; set; }

        public virtual int Max
        {
            get => max;
            set
            {
                max = Math.Max(0, value);
                if (progress > max)
                    progress = max;
                Invalidate();
            }
        }

        public virtual int Progress
        {
            get => Indeterminate ? 0 : progress;
            set
            {
                if (Indeterminate)
                    return;
                progress = Math.Max(0, Math.Min(max, value));
                Invalidate();
            }
        }

        /// <summary>
        /// The secondary value is set and read here even while the bar is indeterminate; Android
        /// ignores the setter in that state, and its getter returns 0.
        /// </summary>
        public virtual int SecondaryProgress { get => secondary; set => secondary = Math.Max(0, Math.Min(max, value)); }
        /// <summary>
        /// The animate flag is ignored in this stub, so the value changes at once; Android can
        /// animate the change.
        /// </summary>
        public void SetProgress(int progress, bool animate) => Progress = progress;
        public void IncrementProgressBy(int diff) => Progress = progress + diff;
    }

}
