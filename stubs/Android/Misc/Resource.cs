// Stand-in for Android.Resource: the framework's own resource ids that apps name.
namespace Android
{
    public sealed class Resource
    {
        public sealed class Attribute
        {
            public const int StatePressed = 16842919;
            public const int StateFocused = 16842908;
            public const int StateSelected = 16842913;
            public const int StateChecked = 16842912;
            public const int StateEnabled = 16842910;
            public const int StateActivated = 16843518;
            public const int StateWindowFocused = 16842909;

            /// <summary>
            /// Android.Resource.Attribute has no such lookup. Here, any name not listed maps to
            /// StateWindowFocused.
            /// </summary>
            internal static int ForState(string name) => name switch
            {
                "state_pressed" => StatePressed, "state_focused" => StateFocused, "state_selected" => StateSelected,
                "state_checked" => StateChecked, "state_enabled" => StateEnabled, "state_activated" => StateActivated,
                _ => StateWindowFocused,
            };
        }

        public sealed class Id
        {
            public const int Content = 16908290;
            public const int Button1 = 16908313;
            public const int Button2 = 16908314;
            public const int Button3 = 16908315;
            public const int Message = 16908299;
            public const int Title = 16908310;
            public const int List = 16908298;
            public const int Text1 = 16908308;
            public const int Text2 = 16908309;
            public const int Progress = 16908301;
            public const int Icon = 16908294;
            public const int Home = 16908332;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleListItem2 = 17367044;
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
            public const int SimpleListItemSingleChoice = 17367055;
            public const int SimpleListItemMultipleChoice = 17367056;
            public const int SimpleDropDownItem1Line = 17367050;
        }

        public sealed class String
        {
            public const int Ok = 17039370;
            public const int Cancel = 17039360;
            public const int Yes = 17039379;
            public const int No = 17039369;
        }

        public sealed class Animation
        {
            public const int FadeIn = 17432576;
            public const int FadeOut = 17432577;
            public const int SlideInLeft = 17432578;
            public const int SlideOutRight = 17432579;
        }

        public sealed class Color
        {
            public const int Transparent = 17170445;
            public const int White = 17170443;
            public const int Black = 17170444;
        }
    }
}
