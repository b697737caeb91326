#pragma warning disable 1591

    namespace Galnolio.PDFRenderer {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
        public partial class Resource {
            static Resource() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            public partial class Attribute {
                static Attribute() {
                    Android.Runtime.ResourceIdManager.UpdateIdValues();
                }

                private Attribute() {
                }
            }

            public partial class Color {
                
                // aapt resource value: 0x7f040003
                public static int busy_indicator = 2130968579;
                
                // aapt resource value: 0x7f040004
                public static int button_normal = 2130968580;
                
                // aapt resource value: 0x7f040005
                public static int button_pressed = 2130968581;
                
                // aapt resource value: 0x7f040000
                public static int canvas = 2130968576;
                
                // aapt resource value: 0x7f040002
                public static int page_indicator = 2130968578;
                
                // aapt resource value: 0x7f04000c
                public static int seek_progress = 2130968588;
                
                // aapt resource value: 0x7f04000b
                public static int seek_thumb = 2130968587;
                
                // aapt resource value: 0x7f04000a
                public static int text_border_focused = 2130968586;
                
                // aapt resource value: 0x7f040008
                public static int text_border_normal = 2130968584;
                
                // aapt resource value: 0x7f040009
                public static int text_border_pressed = 2130968585;
                
                // aapt resource value: 0x7f040006
                public static int text_normal = 2130968582;
                
                // aapt resource value: 0x7f040007
                public static int text_pressed = 2130968583;
                
                // aapt resource value: 0x7f040001
                public static int toolbar = 2130968577;
                
                static Color() {
                    global::Android.Runtime.ResourceIdManager.UpdateIdValues();
                }
                
                private Color() {
                }
            }
            
            public partial class Drawable {
                
                // aapt resource value: 0x7f020000
                public static int busy = 2130837504;
                
                // aapt resource value: 0x7f020001
                public static int button = 2130837505;
                
                // aapt resource value: 0x7f020002
                public static int darkdenim3 = 2130837506;
                
                // aapt resource value: 0x7f020003
                public static int ic_annot = 2130837507;
                
                // aapt resource value: 0x7f020004
                public static int ic_annotation = 2130837508;
                
                // aapt resource value: 0x7f020005
                public static int ic_arrow_left = 2130837509;
                
                // aapt resource value: 0x7f020006
                public static int ic_arrow_right = 2130837510;
                
                // aapt resource value: 0x7f020007
                public static int ic_arrow_up = 2130837511;
                
                // aapt resource value: 0x7f020008
                public static int ic_cancel = 2130837512;
                
                // aapt resource value: 0x7f020009
                public static int ic_check = 2130837513;
                
                // aapt resource value: 0x7f02000a
                public static int ic_clipboard = 2130837514;
                
                // aapt resource value: 0x7f02000b
                public static int ic_dir = 2130837515;
                
                // aapt resource value: 0x7f02000c
                public static int ic_doc = 2130837516;
                
                // aapt resource value: 0x7f02000d
                public static int ic_highlight = 2130837517;
                
                // aapt resource value: 0x7f02000e
                public static int ic_link = 2130837518;
                
                // aapt resource value: 0x7f02000f
                public static int ic_list = 2130837519;
                
                // aapt resource value: 0x7f020010
                public static int ic_magnifying_glass = 2130837520;
                
                // aapt resource value: 0x7f020011
                public static int ic_more = 2130837521;
                
                // aapt resource value: 0x7f020012
                public static int ic_pen = 2130837522;
                
                // aapt resource value: 0x7f020013
                public static int ic_print = 2130837523;
                
                // aapt resource value: 0x7f020014
                public static int ic_reflow = 2130837524;
                
                // aapt resource value: 0x7f020015
                public static int ic_select = 2130837525;
                
                // aapt resource value: 0x7f020016
                public static int ic_strike = 2130837526;
                
                // aapt resource value: 0x7f020017
                public static int ic_trash = 2130837527;
                
                // aapt resource value: 0x7f020018
                public static int ic_underline = 2130837528;
                
                // aapt resource value: 0x7f020019
                public static int Icon = 2130837529;
                
                // aapt resource value: 0x7f02001a
                public static int page_num = 2130837530;
                
                // aapt resource value: 0x7f02001b
                public static int search = 2130837531;
                
                // aapt resource value: 0x7f02001c
                public static int seek_progress = 2130837532;
                
                // aapt resource value: 0x7f02001d
                public static int seek_thumb = 2130837533;
                
                // aapt resource value: 0x7f02001e
                public static int tiled_background = 2130837534;
                
                static Drawable() {
                    global::Android.Runtime.ResourceIdManager.UpdateIdValues();
                }
                
                private Drawable() {
                }
            }
            
            public partial class Id {
                
                // aapt resource value: 0x7f07001f
                public static int acceptButton = 2131165215;
                
                // aapt resource value: 0x7f07001e
                public static int annotType = 2131165214;
                
                // aapt resource value: 0x7f07001d
                public static int cancelAcceptButton = 2131165213;
                
                // aapt resource value: 0x7f07000e
                public static int cancelAnnotButton = 2131165198;
                
                // aapt resource value: 0x7f070014
                public static int cancelDeleteButton = 2131165204;
                
                // aapt resource value: 0x7f070018
                public static int cancelMoreButton = 2131165208;
                
                // aapt resource value: 0x7f070009
                public static int cancelSearch = 2131165193;
                
                // aapt resource value: 0x7f07001a
                public static int copyTextButton = 2131165210;
                
                // aapt resource value: 0x7f070016
                public static int deleteButton = 2131165206;
                
                // aapt resource value: 0x7f070015
                public static int deleteLabel = 2131165205;
                
                // aapt resource value: 0x7f070002
                public static int docNameText = 2131165186;
                
                // aapt resource value: 0x7f07001b
                public static int editAnnotButton = 2131165211;
                
                // aapt resource value: 0x7f07000f
                public static int highlightButton = 2131165199;
                
                // aapt resource value: 0x7f070026
                public static int icon = 2131165222;
                
                // aapt resource value: 0x7f070023
                public static int info = 2131165219;
                
                // aapt resource value: 0x7f070012
                public static int inkButton = 2131165202;
                
                // aapt resource value: 0x7f070003
                public static int linkButton = 2131165187;
                
                // aapt resource value: 0x7f070020
                public static int lowerButtons = 2131165216;
                
                // aapt resource value: 0x7f070007
                public static int moreButton = 2131165191;
                
                // aapt resource value: 0x7f070027
                public static int name = 2131165223;
                
                // aapt resource value: 0x7f070005
                public static int outlineButton = 2131165189;
                
                // aapt resource value: 0x7f070025
                public static int page = 2131165221;
                
                // aapt resource value: 0x7f070022
                public static int pageNumber = 2131165218;
                
                // aapt resource value: 0x7f070021
                public static int pageSlider = 2131165217;
                
                // aapt resource value: 0x7f070019
                public static int printButton = 2131165209;
                
                // aapt resource value: 0x7f070004
                public static int reflowButton = 2131165188;
                
                // aapt resource value: 0x7f07000b
                public static int searchBack = 2131165195;
                
                // aapt resource value: 0x7f070006
                public static int searchButton = 2131165190;
                
                // aapt resource value: 0x7f07000c
                public static int searchForward = 2131165196;
                
                // aapt resource value: 0x7f07000a
                public static int searchText = 2131165194;
                
                // aapt resource value: 0x7f070011
                public static int strikeOutButton = 2131165201;
                
                // aapt resource value: 0x7f070000
                public static int switcher = 2131165184;
                
                // aapt resource value: 0x7f070024
                public static int title = 2131165220;
                
                // aapt resource value: 0x7f070001
                public static int topBar0Main = 2131165185;
                
                // aapt resource value: 0x7f070008
                public static int topBar1Search = 2131165192;
                
                // aapt resource value: 0x7f07000d
                public static int topBar2Annot = 2131165197;
                
                // aapt resource value: 0x7f070013
                public static int topBar3Delete = 2131165203;
                
                // aapt resource value: 0x7f070017
                public static int topBar4More = 2131165207;
                
                // aapt resource value: 0x7f07001c
                public static int topBar5Accept = 2131165212;
                
                // aapt resource value: 0x7f070010
                public static int underlineButton = 2131165200;
                
                // aapt resource value: 0x7f070028
                public static int webview = 2131165224;
                
                static Id() {
                    global::Android.Runtime.ResourceIdManager.UpdateIdValues();
                }
                
                private Id() {
                }
            }
            
            public partial class Layout {
                
                // aapt resource value: 0x7f030000
                public static int buttons = 2130903040;

				// aapt resource value: 0x7f030001
				public static int main = 2130903041;

				// aapt resource value: 0x7f030002
				public static int outline_entry = 2130903042;

				// aapt resource value: 0x7f030003
				public static int picker_entry = 2130903043;

				// aapt resource value: 0x7f030004
				public static int print_dialog = 2130903044;

				// aapt resource value: 0x7f030005
				public static int textentry = 2130903045;
                
                static Layout() {
                    global::Android.Runtime.ResourceIdManager.UpdateIdValues();
                }
                
                private Layout() {
                }
            }
            
            public partial class String {
                
                // aapt resource value: 0x7f050031
                public static int accept = 2131034161;
                
                // aapt resource value: 0x7f050000
                public static int app_name = 2131034112;
                
                // aapt resource value: 0x7f050004
                public static int cancel = 2131034116;

				// aapt resource value: 0x7f05002a
				public static int cannot_open_buffer = 2131034154;
                
                // aapt resource value: 0x7f050027
                public static int cannot_open_document = 2131034151;
                
                // aapt resource value: 0x7f050028
                public static int cannot_open_document_Reason = 2131034152;
                
                // aapt resource value: 0x7f050029
                public static int cannot_open_file_Path = 2131034153;

				// aapt resource value: 0x7f05002d
				public static int choose_value = 2131034157;

				// aapt resource value: 0x7f050022
				public static int copied_to_clipboard = 2131034146;
                
                // aapt resource value: 0x7f050011
                public static int copy = 2131034129;
                
                // aapt resource value: 0x7f050032
                public static int copy_text = 2131034162;
                
                // aapt resource value: 0x7f05002f
                public static int copy_text_to_the_clipboard = 2131034159;
                
                // aapt resource value: 0x7f050013
                public static int delete = 2131034131;
                
                // aapt resource value: 0x7f05001a
                public static int dismiss = 2131034138;
                
                // aapt resource value: 0x7f050026
                public static int document_has_changes_save_them_ = 2131034150;
                
                // aapt resource value: 0x7f050024
                public static int draw_annotation = 2131034148;
                
                // aapt resource value: 0x7f050016
                public static int edit_annotations = 2131034134;
                
                // aapt resource value: 0x7f05000a
                public static int enter_password = 2131034122;

				// aapt resource value: 0x7f05001e
				public static int entering_reflow_mode = 2131034142;

				// aapt resource value: 0x7f05002b
				public static int fill_out_text_field = 2131034155;

				// aapt resource value: 0x7f050033
				public static int format_currently_not_supported = 2131034163;
                
                // aapt resource value: 0x7f050014
                public static int highlight = 2131034132;

				// aapt resource value: 0x7f050017
				public static int ink = 2131034135;
                
                // aapt resource value: 0x7f05001f
                public static int leaving_reflow_mode = 2131034143;
                
                // aapt resource value: 0x7f050030
                public static int more = 2131034160;

				// aapt resource value: 0x7f05001d
				public static int no = 2131034141;
                
                // aapt resource value: 0x7f05000e
                public static int no_further_occurrences_found = 2131034126;
                
                // aapt resource value: 0x7f050003
                public static int no_media_hint = 2131034115;
                
                // aapt resource value: 0x7f050002
                public static int no_media_warning = 2131034114;
                
                // aapt resource value: 0x7f050023
                public static int no_text_selected = 2131034147;
                
                // aapt resource value: 0x7f05002e
                public static int not_supported = 2131034158;
                
                // aapt resource value: 0x7f050025
                public static int nothing_to_save = 2131034149;
                
                // aapt resource value: 0x7f05002c
                public static int okay = 2131034156;

				// aapt resource value: 0x7f050009
				public static int outline_title = 2131034121;

				// aapt resource value: 0x7f05001b
				public static int parent_directory = 2131034139;

				// aapt resource value: 0x7f050008
				public static int picker_title_App_Ver_Dir = 2131034120;

				// aapt resource value: 0x7f050019
				public static int print = 2131034137;

				// aapt resource value: 0x7f050020
				public static int print_failed = 2131034144;
                
                // aapt resource value: 0x7f050018
                public static int save = 2131034136;
                
                // aapt resource value: 0x7f050010
                public static int search = 2131034128;
                
                // aapt resource value: 0x7f050005
                public static int search_backwards = 2131034117;
                
                // aapt resource value: 0x7f050007
                public static int search_document = 2131034119;
                
                // aapt resource value: 0x7f050006
                public static int search_forwards = 2131034118;
                
                // aapt resource value: 0x7f05000c
                public static int searching_ = 2131034124;
                
                // aapt resource value: 0x7f05000f
                public static int select = 2131034127;

				// aapt resource value: 0x7f050021
				public static int select_text = 2131034145;

				// aapt resource value: 0x7f050012
				public static int strike_out = 2131034130;
                
                // aapt resource value: 0x7f05000b
                public static int text_not_found = 2131034123;
                
                // aapt resource value: 0x7f05000d
                public static int toggle_links = 2131034125;
                
                // aapt resource value: 0x7f050034
                public static int toggle_reflow_mode = 2131034164;
                
                // aapt resource value: 0x7f050015
                public static int underline = 2131034133;
                
                // aapt resource value: 0x7f050001
                public static int version = 2131034113;
                
                // aapt resource value: 0x7f05001c
                public static int yes = 2131034140;
                
                static String() {
                    global::Android.Runtime.ResourceIdManager.UpdateIdValues();
                }
                
                private String() {
                }
            }
            
            public partial class Style {
                
                // aapt resource value: 0x7f060000
                public static int AppBaseTheme = 2131099648;
                
                static Style() {
                    global::Android.Runtime.ResourceIdManager.UpdateIdValues();
                }
                
                private Style() {
                }
            }
        }
    }
#pragma warning restore 1591
