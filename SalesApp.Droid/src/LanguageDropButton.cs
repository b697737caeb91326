/*
 * A frame layout that, when built from a context, fills itself with the language drop-down layout
 * through one shared Initialize step; the three context constructors all run that step.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SalesApp.Droid.Widgets;
using SalesApp.Droid.Widgets.Interfaces;
using System.Drawing;

namespace SalesApp.Droid
{
    using View = Android.Views.View;
    /// <summary>
    /// Frame that inflates the language button layout. Its colour and language setters have empty
    /// bodies and change nothing.
    /// </summary>
    public class LanguageDropButton : FrameLayout
    {
        /// <summary>
        /// Set only by Initialize, so it stays null after the JNI handle constructor.
        /// </summary>
        private View viewContainer;

        public LanguageDropButton(Context context) : base(context)
        {
            Initialize();
        }

        public LanguageDropButton(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        /// <summary>
        /// The JNI handle constructor does not inflate the layout.
        /// </summary>
        public LanguageDropButton(System.IntPtr ptr, Android.Runtime.JniHandleOwnership handleOnwerShip) : base(ptr, handleOnwerShip)
        {
        }

        public LanguageDropButton(Context context, Android.Util.IAttributeSet attrs, int defstyle) : base(context, attrs, defstyle)
        {
            Initialize();
        }

        public void SetFontColor(Android.Graphics.Color color)
        {
        }

        public void SetBackgroundColor(Android.Graphics.Color color)
        {
        }

        public void SetLanguage(string languageToDisplay)
        {
        }

        private void Initialize()
        {
            // The inflater comes from the view's own context, so the layout takes that context's
            // theme.
            var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            // With a root given, Inflate attaches the layout to this frame and returns the root,
            // so viewContainer holds this frame itself.
            viewContainer = inflater.Inflate(Resource.Layout.LanguageDropDownButtonLayout, this);
        }
    }
}
