#pragma warning disable 1591

namespace SalesApp.Droid {
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
			global::Galnolio.PDFRenderer.Resource.Color.busy_indicator = global::SalesApp.Droid.Resource.Color.busy_indicator;
			global::Galnolio.PDFRenderer.Resource.Color.button_normal = global::SalesApp.Droid.Resource.Color.button_normal;
			global::Galnolio.PDFRenderer.Resource.Color.button_pressed = global::SalesApp.Droid.Resource.Color.button_pressed;
			global::Galnolio.PDFRenderer.Resource.Color.canvas = global::SalesApp.Droid.Resource.Color.canvas;
			global::Galnolio.PDFRenderer.Resource.Color.page_indicator = global::SalesApp.Droid.Resource.Color.page_indicator;
			global::Galnolio.PDFRenderer.Resource.Color.seek_progress = global::SalesApp.Droid.Resource.Color.seek_progress;
			global::Galnolio.PDFRenderer.Resource.Color.seek_thumb = global::SalesApp.Droid.Resource.Color.seek_thumb;
			global::Galnolio.PDFRenderer.Resource.Color.text_border_focused = global::SalesApp.Droid.Resource.Color.text_border_focused;
			global::Galnolio.PDFRenderer.Resource.Color.text_border_normal = global::SalesApp.Droid.Resource.Color.text_border_normal;
			global::Galnolio.PDFRenderer.Resource.Color.text_border_pressed = global::SalesApp.Droid.Resource.Color.text_border_pressed;
			global::Galnolio.PDFRenderer.Resource.Color.text_normal = global::SalesApp.Droid.Resource.Color.text_normal;
			global::Galnolio.PDFRenderer.Resource.Color.text_pressed = global::SalesApp.Droid.Resource.Color.text_pressed;
			global::Galnolio.PDFRenderer.Resource.Color.toolbar = global::SalesApp.Droid.Resource.Color.toolbar;
			global::Galnolio.PDFRenderer.Resource.Drawable.busy = global::SalesApp.Droid.Resource.Drawable.busy;
			global::Galnolio.PDFRenderer.Resource.Drawable.button = global::SalesApp.Droid.Resource.Drawable.button;
			global::Galnolio.PDFRenderer.Resource.Drawable.darkdenim3 = global::SalesApp.Droid.Resource.Drawable.darkdenim3;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_annot = global::SalesApp.Droid.Resource.Drawable.ic_annot;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_annotation = global::SalesApp.Droid.Resource.Drawable.ic_annotation;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_arrow_left = global::SalesApp.Droid.Resource.Drawable.ic_arrow_left;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_arrow_right = global::SalesApp.Droid.Resource.Drawable.ic_arrow_right;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_arrow_up = global::SalesApp.Droid.Resource.Drawable.ic_arrow_up;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_cancel = global::SalesApp.Droid.Resource.Drawable.ic_cancel;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_check = global::SalesApp.Droid.Resource.Drawable.ic_check;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_clipboard = global::SalesApp.Droid.Resource.Drawable.ic_clipboard;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_dir = global::SalesApp.Droid.Resource.Drawable.ic_dir;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_doc = global::SalesApp.Droid.Resource.Drawable.ic_doc;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_highlight = global::SalesApp.Droid.Resource.Drawable.ic_highlight;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_link = global::SalesApp.Droid.Resource.Drawable.ic_link;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_list = global::SalesApp.Droid.Resource.Drawable.ic_list;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_magnifying_glass = global::SalesApp.Droid.Resource.Drawable.ic_magnifying_glass;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_more = global::SalesApp.Droid.Resource.Drawable.ic_more;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_pen = global::SalesApp.Droid.Resource.Drawable.ic_pen;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_print = global::SalesApp.Droid.Resource.Drawable.ic_print;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_reflow = global::SalesApp.Droid.Resource.Drawable.ic_reflow;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_select = global::SalesApp.Droid.Resource.Drawable.ic_select;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_strike = global::SalesApp.Droid.Resource.Drawable.ic_strike;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_trash = global::SalesApp.Droid.Resource.Drawable.ic_trash;
			global::Galnolio.PDFRenderer.Resource.Drawable.ic_underline = global::SalesApp.Droid.Resource.Drawable.ic_underline;
			global::Galnolio.PDFRenderer.Resource.Drawable.Icon = global::SalesApp.Droid.Resource.Drawable.Icon;
			global::Galnolio.PDFRenderer.Resource.Drawable.page_num = global::SalesApp.Droid.Resource.Drawable.page_num;
			global::Galnolio.PDFRenderer.Resource.Drawable.search = global::SalesApp.Droid.Resource.Drawable.search;
			global::Galnolio.PDFRenderer.Resource.Drawable.seek_progress = global::SalesApp.Droid.Resource.Drawable.seek_progress;
			global::Galnolio.PDFRenderer.Resource.Drawable.seek_thumb = global::SalesApp.Droid.Resource.Drawable.seek_thumb;
			global::Galnolio.PDFRenderer.Resource.Drawable.tiled_background = global::SalesApp.Droid.Resource.Drawable.tiled_background;
			global::Galnolio.PDFRenderer.Resource.Id.acceptButton = global::SalesApp.Droid.Resource.Id.acceptButton;
			global::Galnolio.PDFRenderer.Resource.Id.annotType = global::SalesApp.Droid.Resource.Id.annotType;
			global::Galnolio.PDFRenderer.Resource.Id.cancelAcceptButton = global::SalesApp.Droid.Resource.Id.cancelAcceptButton;
			global::Galnolio.PDFRenderer.Resource.Id.cancelAnnotButton = global::SalesApp.Droid.Resource.Id.cancelAnnotButton;
			global::Galnolio.PDFRenderer.Resource.Id.cancelDeleteButton = global::SalesApp.Droid.Resource.Id.cancelDeleteButton;
			global::Galnolio.PDFRenderer.Resource.Id.cancelMoreButton = global::SalesApp.Droid.Resource.Id.cancelMoreButton;
			global::Galnolio.PDFRenderer.Resource.Id.cancelSearch = global::SalesApp.Droid.Resource.Id.cancelSearch;
			global::Galnolio.PDFRenderer.Resource.Id.copyTextButton = global::SalesApp.Droid.Resource.Id.copyTextButton;
			global::Galnolio.PDFRenderer.Resource.Id.deleteButton = global::SalesApp.Droid.Resource.Id.deleteButton;
			global::Galnolio.PDFRenderer.Resource.Id.deleteLabel = global::SalesApp.Droid.Resource.Id.deleteLabel;
			global::Galnolio.PDFRenderer.Resource.Id.docNameText = global::SalesApp.Droid.Resource.Id.docNameText;
			global::Galnolio.PDFRenderer.Resource.Id.editAnnotButton = global::SalesApp.Droid.Resource.Id.editAnnotButton;
			global::Galnolio.PDFRenderer.Resource.Id.highlightButton = global::SalesApp.Droid.Resource.Id.highlightButton;
			global::Galnolio.PDFRenderer.Resource.Id.icon = global::SalesApp.Droid.Resource.Id.icon;
			global::Galnolio.PDFRenderer.Resource.Id.info = global::SalesApp.Droid.Resource.Id.info;
			global::Galnolio.PDFRenderer.Resource.Id.inkButton = global::SalesApp.Droid.Resource.Id.inkButton;
			global::Galnolio.PDFRenderer.Resource.Id.linkButton = global::SalesApp.Droid.Resource.Id.linkButton;
			global::Galnolio.PDFRenderer.Resource.Id.lowerButtons = global::SalesApp.Droid.Resource.Id.lowerButtons;
			global::Galnolio.PDFRenderer.Resource.Id.moreButton = global::SalesApp.Droid.Resource.Id.moreButton;
			global::Galnolio.PDFRenderer.Resource.Id.name = global::SalesApp.Droid.Resource.Id.name;
			global::Galnolio.PDFRenderer.Resource.Id.outlineButton = global::SalesApp.Droid.Resource.Id.outlineButton;
			global::Galnolio.PDFRenderer.Resource.Id.page = global::SalesApp.Droid.Resource.Id.page;
			global::Galnolio.PDFRenderer.Resource.Id.pageNumber = global::SalesApp.Droid.Resource.Id.pageNumber;
			global::Galnolio.PDFRenderer.Resource.Id.pageSlider = global::SalesApp.Droid.Resource.Id.pageSlider;
			global::Galnolio.PDFRenderer.Resource.Id.printButton = global::SalesApp.Droid.Resource.Id.printButton;
			global::Galnolio.PDFRenderer.Resource.Id.reflowButton = global::SalesApp.Droid.Resource.Id.reflowButton;
			global::Galnolio.PDFRenderer.Resource.Id.searchBack = global::SalesApp.Droid.Resource.Id.searchBack;
			global::Galnolio.PDFRenderer.Resource.Id.searchButton = global::SalesApp.Droid.Resource.Id.searchButton;
			global::Galnolio.PDFRenderer.Resource.Id.searchForward = global::SalesApp.Droid.Resource.Id.searchForward;
			global::Galnolio.PDFRenderer.Resource.Id.searchText = global::SalesApp.Droid.Resource.Id.searchText;
			global::Galnolio.PDFRenderer.Resource.Id.strikeOutButton = global::SalesApp.Droid.Resource.Id.strikeOutButton;
			global::Galnolio.PDFRenderer.Resource.Id.switcher = global::SalesApp.Droid.Resource.Id.switcher;
			global::Galnolio.PDFRenderer.Resource.Id.title = global::SalesApp.Droid.Resource.Id.title;
			global::Galnolio.PDFRenderer.Resource.Id.topBar0Main = global::SalesApp.Droid.Resource.Id.topBar0Main;
			global::Galnolio.PDFRenderer.Resource.Id.topBar1Search = global::SalesApp.Droid.Resource.Id.topBar1Search;
			global::Galnolio.PDFRenderer.Resource.Id.topBar2Annot = global::SalesApp.Droid.Resource.Id.topBar2Annot;
			global::Galnolio.PDFRenderer.Resource.Id.topBar3Delete = global::SalesApp.Droid.Resource.Id.topBar3Delete;
			global::Galnolio.PDFRenderer.Resource.Id.topBar4More = global::SalesApp.Droid.Resource.Id.topBar4More;
			global::Galnolio.PDFRenderer.Resource.Id.topBar5Accept = global::SalesApp.Droid.Resource.Id.topBar5Accept;
			global::Galnolio.PDFRenderer.Resource.Id.underlineButton = global::SalesApp.Droid.Resource.Id.underlineButton;
			global::Galnolio.PDFRenderer.Resource.Id.webview = global::SalesApp.Droid.Resource.Id.webview;
			global::Galnolio.PDFRenderer.Resource.Layout.buttons = global::SalesApp.Droid.Resource.Layout.buttons;
			global::Galnolio.PDFRenderer.Resource.Layout.main = global::SalesApp.Droid.Resource.Layout.main;
			global::Galnolio.PDFRenderer.Resource.Layout.outline_entry = global::SalesApp.Droid.Resource.Layout.outline_entry;
			global::Galnolio.PDFRenderer.Resource.Layout.picker_entry = global::SalesApp.Droid.Resource.Layout.picker_entry;
			global::Galnolio.PDFRenderer.Resource.Layout.print_dialog = global::SalesApp.Droid.Resource.Layout.print_dialog;
			global::Galnolio.PDFRenderer.Resource.Layout.textentry = global::SalesApp.Droid.Resource.Layout.textentry;
			global::Galnolio.PDFRenderer.Resource.String.accept = global::SalesApp.Droid.Resource.String.accept;
			global::Galnolio.PDFRenderer.Resource.String.app_name = global::SalesApp.Droid.Resource.String.app_name;
			global::Galnolio.PDFRenderer.Resource.String.cancel = global::SalesApp.Droid.Resource.String.cancel;
			global::Galnolio.PDFRenderer.Resource.String.cannot_open_buffer = global::SalesApp.Droid.Resource.String.cannot_open_buffer;
			global::Galnolio.PDFRenderer.Resource.String.cannot_open_document = global::SalesApp.Droid.Resource.String.cannot_open_document;
			global::Galnolio.PDFRenderer.Resource.String.cannot_open_document_Reason = global::SalesApp.Droid.Resource.String.cannot_open_document_Reason;
			global::Galnolio.PDFRenderer.Resource.String.cannot_open_file_Path = global::SalesApp.Droid.Resource.String.cannot_open_file_Path;
			global::Galnolio.PDFRenderer.Resource.String.choose_value = global::SalesApp.Droid.Resource.String.choose_value;
			global::Galnolio.PDFRenderer.Resource.String.copied_to_clipboard = global::SalesApp.Droid.Resource.String.copied_to_clipboard;
			global::Galnolio.PDFRenderer.Resource.String.copy = global::SalesApp.Droid.Resource.String.copy;
			global::Galnolio.PDFRenderer.Resource.String.copy_text = global::SalesApp.Droid.Resource.String.copy_text;
			global::Galnolio.PDFRenderer.Resource.String.copy_text_to_the_clipboard = global::SalesApp.Droid.Resource.String.copy_text_to_the_clipboard;
			global::Galnolio.PDFRenderer.Resource.String.delete = global::SalesApp.Droid.Resource.String.delete;
			global::Galnolio.PDFRenderer.Resource.String.dismiss = global::SalesApp.Droid.Resource.String.dismiss;
			global::Galnolio.PDFRenderer.Resource.String.document_has_changes_save_them_ = global::SalesApp.Droid.Resource.String.document_has_changes_save_them_;
			global::Galnolio.PDFRenderer.Resource.String.draw_annotation = global::SalesApp.Droid.Resource.String.draw_annotation;
			global::Galnolio.PDFRenderer.Resource.String.edit_annotations = global::SalesApp.Droid.Resource.String.edit_annotations;
			global::Galnolio.PDFRenderer.Resource.String.enter_password = global::SalesApp.Droid.Resource.String.enter_password;
			global::Galnolio.PDFRenderer.Resource.String.entering_reflow_mode = global::SalesApp.Droid.Resource.String.entering_reflow_mode;
			global::Galnolio.PDFRenderer.Resource.String.fill_out_text_field = global::SalesApp.Droid.Resource.String.fill_out_text_field;
			global::Galnolio.PDFRenderer.Resource.String.format_currently_not_supported = global::SalesApp.Droid.Resource.String.format_currently_not_supported;
			global::Galnolio.PDFRenderer.Resource.String.highlight = global::SalesApp.Droid.Resource.String.highlight;
			global::Galnolio.PDFRenderer.Resource.String.ink = global::SalesApp.Droid.Resource.String.ink;
			global::Galnolio.PDFRenderer.Resource.String.leaving_reflow_mode = global::SalesApp.Droid.Resource.String.leaving_reflow_mode;
			global::Galnolio.PDFRenderer.Resource.String.more = global::SalesApp.Droid.Resource.String.more;
			global::Galnolio.PDFRenderer.Resource.String.no = global::SalesApp.Droid.Resource.String.no;
			global::Galnolio.PDFRenderer.Resource.String.no_further_occurrences_found = global::SalesApp.Droid.Resource.String.no_further_occurrences_found;
			global::Galnolio.PDFRenderer.Resource.String.no_media_hint = global::SalesApp.Droid.Resource.String.no_media_hint;
			global::Galnolio.PDFRenderer.Resource.String.no_media_warning = global::SalesApp.Droid.Resource.String.no_media_warning;
			global::Galnolio.PDFRenderer.Resource.String.no_text_selected = global::SalesApp.Droid.Resource.String.no_text_selected;
			global::Galnolio.PDFRenderer.Resource.String.not_supported = global::SalesApp.Droid.Resource.String.not_supported;
			global::Galnolio.PDFRenderer.Resource.String.nothing_to_save = global::SalesApp.Droid.Resource.String.nothing_to_save;
			global::Galnolio.PDFRenderer.Resource.String.okay = global::SalesApp.Droid.Resource.String.okay;
			global::Galnolio.PDFRenderer.Resource.String.outline_title = global::SalesApp.Droid.Resource.String.outline_title;
			global::Galnolio.PDFRenderer.Resource.String.parent_directory = global::SalesApp.Droid.Resource.String.parent_directory;
			global::Galnolio.PDFRenderer.Resource.String.picker_title_App_Ver_Dir = global::SalesApp.Droid.Resource.String.picker_title_App_Ver_Dir;
			global::Galnolio.PDFRenderer.Resource.String.print = global::SalesApp.Droid.Resource.String.print;
			global::Galnolio.PDFRenderer.Resource.String.print_failed = global::SalesApp.Droid.Resource.String.print_failed;
			global::Galnolio.PDFRenderer.Resource.String.save = global::SalesApp.Droid.Resource.String.save;
			global::Galnolio.PDFRenderer.Resource.String.search = global::SalesApp.Droid.Resource.String.search;
			global::Galnolio.PDFRenderer.Resource.String.search_backwards = global::SalesApp.Droid.Resource.String.search_backwards;
			global::Galnolio.PDFRenderer.Resource.String.search_document = global::SalesApp.Droid.Resource.String.search_document;
			global::Galnolio.PDFRenderer.Resource.String.search_forwards = global::SalesApp.Droid.Resource.String.search_forwards;
			global::Galnolio.PDFRenderer.Resource.String.searching_ = global::SalesApp.Droid.Resource.String.searching_;
			global::Galnolio.PDFRenderer.Resource.String.select = global::SalesApp.Droid.Resource.String.select;
			global::Galnolio.PDFRenderer.Resource.String.select_text = global::SalesApp.Droid.Resource.String.select_text;
			global::Galnolio.PDFRenderer.Resource.String.strike_out = global::SalesApp.Droid.Resource.String.strike_out;
			global::Galnolio.PDFRenderer.Resource.String.text_not_found = global::SalesApp.Droid.Resource.String.text_not_found;
			global::Galnolio.PDFRenderer.Resource.String.toggle_links = global::SalesApp.Droid.Resource.String.toggle_links;
			global::Galnolio.PDFRenderer.Resource.String.toggle_reflow_mode = global::SalesApp.Droid.Resource.String.toggle_reflow_mode;
			global::Galnolio.PDFRenderer.Resource.String.underline = global::SalesApp.Droid.Resource.String.underline;
			global::Galnolio.PDFRenderer.Resource.String.version = global::SalesApp.Droid.Resource.String.version;
			global::Galnolio.PDFRenderer.Resource.String.yes = global::SalesApp.Droid.Resource.String.yes;
			global::Galnolio.PDFRenderer.Resource.Style.AppBaseTheme = global::SalesApp.Droid.Resource.Style.AppBaseTheme;
			global::ZXing.Mobile.Resource.Id.contentFrame = global::SalesApp.Droid.Resource.Id.contentFrame;
			global::ZXing.Mobile.Resource.Layout.zxingscanneractivitylayout = global::SalesApp.Droid.Resource.Layout.zxingscanneractivitylayout;
			global::ZXing.Mobile.Resource.Layout.zxingscannerfragmentlayout = global::SalesApp.Droid.Resource.Layout.zxingscannerfragmentlayout;
		}
		
		public class Animation {
			
			// aapt resource value: 0x7f040000
			public const int slide_left = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int slide_right = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int push_rigth_in = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int push_rigth_out = 2130968579;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public class Attribute {
			
			// aapt resource value: 0x7f010000
			public const int fontPath = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int typeface = 2130771969;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Boolean {
			
			// aapt resource value: 0x7f0a0000
			public const int isTablet = 2131361792;
			
			static Boolean() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean() {
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f060018
			public const int quatenexCheckBox = 2131099672;
			
			// aapt resource value: 0x7f060011
			public const int black = 2131099665;
			
			// aapt resource value: 0x7f060012
			public const int blue = 2131099666;
			
			// aapt resource value: 0x7f060003
			public const int busy_indicator = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int button_normal = 2131099652;
			
			// aapt resource value: 0x7f060005
			public const int button_pressed = 2131099653;
			
			// aapt resource value: 0x7f06000f
			public const int buttons_grey = 2131099663;
			
			// aapt resource value: 0x7f060000
			public const int canvas = 2131099648;
			
			// aapt resource value: 0x7f060019
			public const int category_text_selector = 2131099673;
			
			// aapt resource value: 0x7f060014
			public const int hint = 2131099668;
			
			// aapt resource value: 0x7f06000e
			public const int logo_background = 2131099662;
			
			// aapt resource value: 0x7f060013
			public const int orange = 2131099667;
			
			// aapt resource value: 0x7f060002
			public const int page_indicator = 2131099650;
			
			// aapt resource value: 0x7f060017
			public const int product_background = 2131099671;
			
			// aapt resource value: 0x7f06000c
			public const int seek_progress = 2131099660;
			
			// aapt resource value: 0x7f06000b
			public const int seek_thumb = 2131099659;
			
			// aapt resource value: 0x7f060015
			public const int semi_transparent_black = 2131099669;
			
			// aapt resource value: 0x7f06000a
			public const int text_border_focused = 2131099658;
			
			// aapt resource value: 0x7f060008
			public const int text_border_normal = 2131099656;
			
			// aapt resource value: 0x7f060009
			public const int text_border_pressed = 2131099657;
			
			// aapt resource value: 0x7f060006
			public const int text_normal = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int text_pressed = 2131099655;
			
			// aapt resource value: 0x7f060001
			public const int toolbar = 2131099649;
			
			// aapt resource value: 0x7f06000d
			public const int topbar_grey = 2131099661;
			
			// aapt resource value: 0x7f060016
			public const int transparent = 2131099670;
			
			// aapt resource value: 0x7f060010
			public const int white = 2131099664;
			
			// aapt resource value: 0x7f06001a
			public const int accent_red = 2131099674;
			
			// aapt resource value: 0x7f06001b
			public const int fadedBlack = 2131099675;
			
			// aapt resource value: 0x7f06001c
			public const int HealthSocial = 2131099676;
			
			// aapt resource value: 0x7f06001d
			public const int scanPopUpBarcodeBackground = 2131099677;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Dimension {
			
			// aapt resource value: 0x7f08004e
			public const int account_content_margin = 2131230798;
			
			// aapt resource value: 0x7f08004f
			public const int account_content_margin_top = 2131230799;
			
			// aapt resource value: 0x7f08001c
			public const int aqua_button_padding = 2131230748;
			
			// aapt resource value: 0x7f08001d
			public const int aqua_button_padding_left_right = 2131230749;
			
			// aapt resource value: 0x7f080067
			public const int barcode_layout_padding = 2131230823;
			
			// aapt resource value: 0x7f080068
			public const int barcode_marginBottom = 2131230824;
			
			// aapt resource value: 0x7f08006a
			public const int barcode_marginTop = 2131230826;
			
			// aapt resource value: 0x7f080069
			public const int barcode_radius = 2131230825;
			
			// aapt resource value: 0x7f080056
			public const int base_segment_border = 2131230806;
			
			// aapt resource value: 0x7f080058
			public const int base_segment_height = 2131230808;
			
			// aapt resource value: 0x7f080057
			public const int base_segment_padding = 2131230807;
			
			// aapt resource value: 0x7f08001b
			public const int button_radius = 2131230747;
			
			// aapt resource value: 0x7f080076
			public const int category_image_width = 2131230838;
			
			// aapt resource value: 0x7f080078
			public const int category_list_margin = 2131230840;
			
			// aapt resource value: 0x7f080074
			public const int category_list_padding = 2131230836;
			
			// aapt resource value: 0x7f080075
			public const int category_list_padding_left = 2131230837;
			
			// aapt resource value: 0x7f080063
			public const int checkbox_horizontalSpacing = 2131230819;
			
			// aapt resource value: 0x7f080064
			public const int checkbox_verticalSpacing = 2131230820;
			
			// aapt resource value: 0x7f08006d
			public const int code_edittext_marginBottom = 2131230829;
			
			// aapt resource value: 0x7f08006c
			public const int code_edittext_marginTop = 2131230828;
			
			// aapt resource value: 0x7f08004b
			public const int content_line_spacing = 2131230795;
			
			// aapt resource value: 0x7f08001f
			public const int edittext_padding = 2131230751;
			
			// aapt resource value: 0x7f080061
			public const int edittext_paddingLeft = 2131230817;
			
			// aapt resource value: 0x7f080020
			public const int edittext_paddingTop = 2131230752;
			
			// aapt resource value: 0x7f080021
			public const int edittext_paddingVertical = 2131230753;
			
			// aapt resource value: 0x7f080022
			public const int edittext_padding_left = 2131230754;
			
			// aapt resource value: 0x7f08001e
			public const int edittext_radius = 2131230750;
			
			// aapt resource value: 0x7f080036
			public const int flyout_padding = 2131230774;
			
			// aapt resource value: 0x7f080035
			public const int flyout_subitem_left_padding = 2131230773;
			
			// aapt resource value: 0x7f080062
			public const int form_padding = 2131230818;
			
			// aapt resource value: 0x7f080072
			public const int gallery_item_padding = 2131230834;
			
			// aapt resource value: 0x7f080071
			public const int gallery_item_padding_horizontal = 2131230833;
			
			// aapt resource value: 0x7f080039
			public const int grey_button_paddingLeft = 2131230777;
			
			// aapt resource value: 0x7f08003a
			public const int grey_button_paddingTop = 2131230778;
			
			// aapt resource value: 0x7f080048
			public const int home_content_top_margin = 2131230792;
			
			// aapt resource value: 0x7f08004c
			public const int home_fragment_left_margin_phone = 2131230796;
			
			// aapt resource value: 0x7f08004d
			public const int home_fragment_top_margin_phone = 2131230797;
			
			// aapt resource value: 0x7f080047
			public const int home_title_left_margin = 2131230791;
			
			// aapt resource value: 0x7f080046
			public const int home_title_top_margin = 2131230790;
			
			// aapt resource value: 0x7f080077
			public const int image_category_padding = 2131230839;
			
			// aapt resource value: 0x7f08007d
			public const int image_padding = 2131230845;
			
			// aapt resource value: 0x7f080028
			public const int keep_in_touch_badge_padding = 2131230760;
			
			// aapt resource value: 0x7f080026
			public const int keep_in_touch_padding = 2131230758;
			
			// aapt resource value: 0x7f080029
			public const int keep_in_touch_text_padding_right = 2131230761;
			
			// aapt resource value: 0x7f080031
			public const int language_choose_bottom_margin = 2131230769;
			
			// aapt resource value: 0x7f080032
			public const int language_choose_left_margin = 2131230770;
			
			// aapt resource value: 0x7f080033
			public const int language_choose_tick_margin = 2131230771;
			
			// aapt resource value: 0x7f080053
			public const int leads_content_margin = 2131230803;
			
			// aapt resource value: 0x7f080050
			public const int leads_content_margin_top = 2131230800;
			
			// aapt resource value: 0x7f080051
			public const int leads_item_margin = 2131230801;
			
			// aapt resource value: 0x7f080054
			public const int leads_list_padding = 2131230804;
			
			// aapt resource value: 0x7f080055
			public const int leads_list_padding_left = 2131230805;
			
			// aapt resource value: 0x7f080052
			public const int leads_topic_margin = 2131230802;
			
			// aapt resource value: 0x7f080043
			public const int login_item_padding = 2131230787;
			
			// aapt resource value: 0x7f080041
			public const int login_margin_top = 2131230785;
			
			// aapt resource value: 0x7f080045
			public const int login_padding_phone = 2131230789;
			
			// aapt resource value: 0x7f080042
			public const int login_popup_padding = 2131230786;
			
			// aapt resource value: 0x7f080044
			public const int login_popup_padding_text = 2131230788;
			
			// aapt resource value: 0x7f08002a
			public const int logo_left_padding = 2131230762;
			
			// aapt resource value: 0x7f080038
			public const int logo_padding = 2131230776;
			
			// aapt resource value: 0x7f080070
			public const int media_preview_content_margin = 2131230832;
			
			// aapt resource value: 0x7f080040
			public const int no_file_popup_padding = 2131230784;
			
			// aapt resource value: 0x7f080024
			public const int one = 2131230756;
			
			// aapt resource value: 0x7f08006b
			public const int other_edittext_marginTop = 2131230827;
			
			// aapt resource value: 0x7f080027
			public const int oval_button_padding = 2131230759;
			
			// aapt resource value: 0x7f08005c
			public const int plus_layout_size = 2131230812;
			
			// aapt resource value: 0x7f08005d
			public const int plus_marginBottom = 2131230813;
			
			// aapt resource value: 0x7f08004a
			public const int popup_corner_right_margin = 2131230794;
			
			// aapt resource value: 0x7f08003f
			public const int popup_no_file_width = 2131230783;
			
			// aapt resource value: 0x7f08003e
			public const int popup_radius = 2131230782;
			
			// aapt resource value: 0x7f08003d
			public const int popup_width = 2131230781;
			
			// aapt resource value: 0x7f08002f
			public const int progress_side_margin = 2131230767;
			
			// aapt resource value: 0x7f080030
			public const int progress_vertical_margin = 2131230768;
			
			// aapt resource value: 0x7f080023
			public const int radio_button_text_padding = 2131230755;
			
			// aapt resource value: 0x7f080066
			public const int radiobutton_marginRight = 2131230822;
			
			// aapt resource value: 0x7f080065
			public const int radiogroup_title_marginBottom = 2131230821;
			
			// aapt resource value: 0x7f080060
			public const int section_items_margin = 2131230816;
			
			// aapt resource value: 0x7f08005f
			public const int section_marginBottom = 2131230815;
			
			// aapt resource value: 0x7f08005e
			public const int section_title_marginBottom = 2131230814;
			
			// aapt resource value: 0x7f08007f
			public const int select_all_padding = 2131230847;
			
			// aapt resource value: 0x7f080025
			public const int spiner_item_padding = 2131230757;
			
			// aapt resource value: 0x7f080081
			public const int start_screen_content_margin = 2131230849;
			
			// aapt resource value: 0x7f080000
			public const int text_12 = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int text_18 = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int text_20 = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int text_21 = 2131230723;
			
			// aapt resource value: 0x7f080004
			public const int text_22 = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int text_23 = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int text_24 = 2131230726;
			
			// aapt resource value: 0x7f080007
			public const int text_25 = 2131230727;
			
			// aapt resource value: 0x7f080008
			public const int text_26 = 2131230728;
			
			// aapt resource value: 0x7f080009
			public const int text_27 = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int text_28 = 2131230730;
			
			// aapt resource value: 0x7f08000b
			public const int text_29 = 2131230731;
			
			// aapt resource value: 0x7f08000c
			public const int text_30 = 2131230732;
			
			// aapt resource value: 0x7f08000d
			public const int text_31 = 2131230733;
			
			// aapt resource value: 0x7f08000e
			public const int text_32 = 2131230734;
			
			// aapt resource value: 0x7f08000f
			public const int text_34 = 2131230735;
			
			// aapt resource value: 0x7f080010
			public const int text_36 = 2131230736;
			
			// aapt resource value: 0x7f080011
			public const int text_38 = 2131230737;
			
			// aapt resource value: 0x7f080012
			public const int text_40 = 2131230738;
			
			// aapt resource value: 0x7f080013
			public const int text_44 = 2131230739;
			
			// aapt resource value: 0x7f080014
			public const int text_46 = 2131230740;
			
			// aapt resource value: 0x7f080015
			public const int text_48 = 2131230741;
			
			// aapt resource value: 0x7f080016
			public const int text_50 = 2131230742;
			
			// aapt resource value: 0x7f080017
			public const int text_52 = 2131230743;
			
			// aapt resource value: 0x7f080018
			public const int text_54 = 2131230744;
			
			// aapt resource value: 0x7f080019
			public const int text_58 = 2131230745;
			
			// aapt resource value: 0x7f08001a
			public const int text_64 = 2131230746;
			
			// aapt resource value: 0x7f080079
			public const int text_margin = 2131230841;
			
			// aapt resource value: 0x7f080080
			public const int text_margin_product = 2131230848;
			
			// aapt resource value: 0x7f08007e
			public const int text_margin_small = 2131230846;
			
			// aapt resource value: 0x7f08007b
			public const int thumb_height = 2131230843;
			
			// aapt resource value: 0x7f08007c
			public const int thumb_text_padding = 2131230844;
			
			// aapt resource value: 0x7f08007a
			public const int thumb_width = 2131230842;
			
			// aapt resource value: 0x7f080073
			public const int toggle_button_margin = 2131230835;
			
			// aapt resource value: 0x7f08002d
			public const int top_bar_button_horizontal_margin = 2131230765;
			
			// aapt resource value: 0x7f080034
			public const int top_bar_margin = 2131230772;
			
			// aapt resource value: 0x7f080037
			public const int top_bar_phone_logo_width = 2131230775;
			
			// aapt resource value: 0x7f08002b
			public const int top_bar_progressbar_height = 2131230763;
			
			// aapt resource value: 0x7f08002e
			public const int top_bar_vertical_margin = 2131230766;
			
			// aapt resource value: 0x7f08003b
			public const int topbar_button_horizontal_margin = 2131230779;
			
			// aapt resource value: 0x7f08003c
			public const int topbar_button_horizontal_marginRight = 2131230780;
			
			// aapt resource value: 0x7f08006f
			public const int topic_popup_buttons_margin = 2131230831;
			
			// aapt resource value: 0x7f08006e
			public const int topic_popup_padding = 2131230830;
			
			// aapt resource value: 0x7f080049
			public const int user_block_width = 2131230793;
			
			// aapt resource value: 0x7f08002c
			public const int user_dropdown_element_padding = 2131230764;
			
			// aapt resource value: 0x7f080059
			public const int user_list_horizontalSpacing = 2131230809;
			
			// aapt resource value: 0x7f08005b
			public const int user_list_padding = 2131230811;
			
			// aapt resource value: 0x7f08005a
			public const int user_list_verticalSpacing = 2131230810;
			
			// aapt resource value: 0x7f080082
			public const int borderWidth = 2131230850;
			
			// aapt resource value: 0x7f080083
			public const int componentHorizontalMargin = 2131230851;
			
			// aapt resource value: 0x7f080084
			public const int componentHorizontalPadding = 2131230852;
			
			// aapt resource value: 0x7f080085
			public const int componentVerticalPadding = 2131230853;
			
			// aapt resource value: 0x7f080086
			public const int corner_radios = 2131230854;
			
			// aapt resource value: 0x7f080087
			public const int elementListMargin = 2131230855;
			
			// aapt resource value: 0x7f080088
			public const int formElementsFontSize = 2131230856;
			
			// aapt resource value: 0x7f080089
			public const int padding = 2131230857;
			
			// aapt resource value: 0x7f08008a
			public const int scanPopUpButtonRadius = 2131230858;
			
			// aapt resource value: 0x7f08008b
			public const int selected_border_size = 2131230859;
			
			// aapt resource value: 0x7f08008c
			public const int sizeBorderNormal = 2131230860;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int barcode = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int busy = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int button = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int camera = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int category_selector = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int checkbox_active = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int checkbox_inactive = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int counter_ball = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int darkdenim3 = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int dropshadow = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int flyout = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int home_photo = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int ic_annot = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int ic_annotation = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int ic_arrow_left = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int ic_arrow_right = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int ic_arrow_up = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int ic_cancel = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int ic_check = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int ic_clipboard = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int ic_dir = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int ic_doc = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int ic_highlight = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int ic_link = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int ic_list = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int ic_magnifying_glass = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int ic_more = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int ic_pen = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int ic_print = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int ic_reflow = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int ic_select = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int ic_strike = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int ic_trash = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int ic_underline = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int Icon = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int image_1px = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int layout_logo_color = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int layout_logo_white = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int loading_background = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int login_logo_color = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int login_logo_white = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int menu_icon = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int menu_icon2 = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int page_num = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int popup_corner = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int produckts_photo = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int radio_group_divider = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int search = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int seek_progress = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int seek_thumb = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int select_arrow = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int selector_checkbox = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int selector_grey_button = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int selector_grey_button_text_color = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int selector_language_radio_button = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int shape_aqua_button = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int shape_black_button = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int shape_black_circle = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int shape_circle_blue = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int shape_circle_grey = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int shape_edittext = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int shape_grey_button = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int shape_grey_button_active = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int shape_popup = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int shape_progress_bar = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int shape_spinner_popup = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int shape_toggle_button = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int tick = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int tick_white = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int tiled_background = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int user = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int checkbox = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int HealthApps_Apps_DiseaseTypes = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int HealthApps_Apps_OMT = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int tick_icon_black = 2130837578;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f0b0027
			public const int AccountContent = 2131427367;
			
			// aapt resource value: 0x7f0b0024
			public const int AccountCopilotLogo = 2131427364;
			
			// aapt resource value: 0x7f0b0028
			public const int AccountDetails = 2131427368;
			
			// aapt resource value: 0x7f0b00ba
			public const int AccountSettingsTextView = 2131427514;
			
			// aapt resource value: 0x7f0b005d
			public const int QuatenexID = 2131427421;
			
			// aapt resource value: 0x7f0b0063
			public const int Back = 2131427427;
			
			// aapt resource value: 0x7f0b0084
			public const int Barcode = 2131427460;
			
			// aapt resource value: 0x7f0b0031
			public const int BarcodeLayout = 2131427377;
			
			// aapt resource value: 0x7f0b0039
			public const int BarcodeLayoutWithtitle = 2131427385;
			
			// aapt resource value: 0x7f0b0032
			public const int BarcodeTextView = 2131427378;
			
			// aapt resource value: 0x7f0b003a
			public const int BarcodeTitle = 2131427386;
			
			// aapt resource value: 0x7f0b00b5
			public const int ButtonBackground = 2131427509;
			
			// aapt resource value: 0x7f0b0025
			public const int Cancel = 2131427365;
			
			// aapt resource value: 0x7f0b002f
			public const int CancelButton = 2131427375;
			
			// aapt resource value: 0x7f0b0087
			public const int CancleEnterBarcode = 2131427463;
			
			// aapt resource value: 0x7f0b007e
			public const int CategoryHeader = 2131427454;
			
			// aapt resource value: 0x7f0b007f
			public const int CategoryHeaderCounter = 2131427455;
			
			// aapt resource value: 0x7f0b0043
			public const int CategoryListView = 2131427395;
			
			// aapt resource value: 0x7f0b0099
			public const int CheckButton = 2131427481;
			
			// aapt resource value: 0x7f0b007c
			public const int ChildImage = 2131427452;
			
			// aapt resource value: 0x7f0b007d
			public const int ChildText = 2131427453;
			
			// aapt resource value: 0x7f0b0030
			public const int CloseSessionButton = 2131427376;
			
			// aapt resource value: 0x7f0b00b6
			public const int CodeEditText = 2131427510;
			
			// aapt resource value: 0x7f0b0083
			public const int ContentLayout = 2131427459;
			
			// aapt resource value: 0x7f0b00b4
			public const int CopilotLogo = 2131427508;
			
			// aapt resource value: 0x7f0b004b
			public const int Date = 2131427403;
			
			// aapt resource value: 0x7f0b002a
			public const int DefaultLanguage = 2131427370;
			
			// aapt resource value: 0x7f0b00a0
			public const int DocumentBackground = 2131427488;
			
			// aapt resource value: 0x7f0b00b7
			public const int DoneButton = 2131427511;
			
			// aapt resource value: 0x7f0b003d
			public const int DrawerLayoutMenu = 2131427389;
			
			// aapt resource value: 0x7f0b007b
			public const int EmailTextView = 2131427451;
			
			// aapt resource value: 0x7f0b0034
			public const int EnterBarcodeLayout = 2131427380;
			
			// aapt resource value: 0x7f0b0035
			public const int EnterBarcodeTextView = 2131427381;
			
			// aapt resource value: 0x7f0b009d
			public const int FileConteiner = 2131427485;
			
			// aapt resource value: 0x7f0b0085
			public const int FirstLetter = 2131427461;
			
			// aapt resource value: 0x7f0b005b
			public const int FirstName = 2131427419;
			
			// aapt resource value: 0x7f0b00b3
			public const int FlayoutButton = 2131427507;
			
			// aapt resource value: 0x7f0b0040
			public const int FlyoutMenu = 2131427392;
			
			// aapt resource value: 0x7f0b002e
			public const int FormContent = 2131427374;
			
			// aapt resource value: 0x7f0b0038
			public const int FormCopilotLogo = 2131427384;
			
			// aapt resource value: 0x7f0b0033
			public const int FormSectionList = 2131427379;
			
			// aapt resource value: 0x7f0b003f
			public const int FragmentContainer = 2131427391;
			
			// aapt resource value: 0x7f0b0096
			public const int GalleryItem = 2131427478;
			
			// aapt resource value: 0x7f0b00a4
			public const int GridView = 2131427492;
			
			// aapt resource value: 0x7f0b003e
			public const int HomeActivityView = 2131427390;
			
			// aapt resource value: 0x7f0b0044
			public const int HomeImageView = 2131427396;
			
			// aapt resource value: 0x7f0b003b
			public const int InputBarcodeTextView = 2131427387;
			
			// aapt resource value: 0x7f0b0089
			public const int KeepInTouchBadge = 2131427465;
			
			// aapt resource value: 0x7f0b0088
			public const int KeepInTouchButton = 2131427464;
			
			// aapt resource value: 0x7f0b0097
			public const int KeepInTouchText = 2131427479;
			
			// aapt resource value: 0x7f0b0055
			public const int Label = 2131427413;
			
			// aapt resource value: 0x7f0b008d
			public const int LanguageButtonText = 2131427469;
			
			// aapt resource value: 0x7f0b0098
			public const int LanguageDropButton = 2131427480;
			
			// aapt resource value: 0x7f0b008b
			public const int LanguageDropDown = 2131427467;
			
			// aapt resource value: 0x7f0b0045
			public const int LanguageList = 2131427397;
			
			// aapt resource value: 0x7f0b002b
			public const int LanguageRadioGroup = 2131427371;
			
			// aapt resource value: 0x7f0b005f
			public const int LanguageSpinner = 2131427423;
			
			// aapt resource value: 0x7f0b005c
			public const int LastName = 2131427420;
			
			// aapt resource value: 0x7f0b0046
			public const int LeadsContent = 2131427398;
			
			// aapt resource value: 0x7f0b0047
			public const int LeadsCopilotLogo = 2131427399;
			
			// aapt resource value: 0x7f0b004e
			public const int LeadsDetailsContent = 2131427406;
			
			// aapt resource value: 0x7f0b009a
			public const int LeadsListItem = 2131427482;
			
			// aapt resource value: 0x7f0b004a
			public const int LeadsName = 2131427402;
			
			// aapt resource value: 0x7f0b0049
			public const int LeadsScroll = 2131427401;
			
			// aapt resource value: 0x7f0b0048
			public const int LoadingBar = 2131427400;
			
			// aapt resource value: 0x7f0b0052
			public const int LoadingContent = 2131427410;
			
			// aapt resource value: 0x7f0b0053
			public const int LoadingText = 2131427411;
			
			// aapt resource value: 0x7f0b0056
			public const int Login = 2131427414;
			
			// aapt resource value: 0x7f0b0050
			public const int LoginActivityContent = 2131427408;
			
			// aapt resource value: 0x7f0b0058
			public const int LoginButton = 2131427416;
			
			// aapt resource value: 0x7f0b009c
			public const int LoginContent = 2131427484;
			
			// aapt resource value: 0x7f0b0054
			public const int LoginForm = 2131427412;
			
			// aapt resource value: 0x7f0b0051
			public const int LoginFragmentContainer = 2131427409;
			
			// aapt resource value: 0x7f0b0036
			public const int MakePhotoLayout = 2131427382;
			
			// aapt resource value: 0x7f0b0037
			public const int MakePhotoTextView = 2131427383;
			
			// aapt resource value: 0x7f0b0092
			public const int ManageLeads = 2131427474;
			
			// aapt resource value: 0x7f0b00bb
			public const int ManageLeadsTextView = 2131427515;
			
			// aapt resource value: 0x7f0b006b
			public const int MediaGridView = 2131427435;
			
			// aapt resource value: 0x7f0b0064
			public const int MediaPreviewContent = 2131427428;
			
			// aapt resource value: 0x7f0b0062
			public const int MediaPrieviewCopilotLogo = 2131427426;
			
			// aapt resource value: 0x7f0b009f
			public const int MediaThumb = 2131427487;
			
			// aapt resource value: 0x7f0b009e
			public const int MediaThumbContent = 2131427486;
			
			// aapt resource value: 0x7f0b00a3
			public const int MediaThumbElement = 2131427491;
			
			// aapt resource value: 0x7f0b0069
			public const int MediaThumbListBackground = 2131427433;
			
			// aapt resource value: 0x7f0b00a2
			public const int MediaThumbTitle = 2131427490;
			
			// aapt resource value: 0x7f0b00a1
			public const int MediaThumbToggleButton = 2131427489;
			
			// aapt resource value: 0x7f0b0042
			public const int MenuLayout = 2131427394;
			
			// aapt resource value: 0x7f0b004f
			public const int MenuList = 2131427407;
			
			// aapt resource value: 0x7f0b009b
			public const int Name = 2131427483;
			
			// aapt resource value: 0x7f0b007a
			public const int NameTextView = 2131427450;
			
			// aapt resource value: 0x7f0b00a5
			public const int OKButton = 2131427493;
			
			// aapt resource value: 0x7f0b0086
			public const int OkEnterBarcode = 2131427462;
			
			// aapt resource value: 0x7f0b0057
			public const int Organization = 2131427415;
			
			// aapt resource value: 0x7f0b005e
			public const int Password = 2131427422;
			
			// aapt resource value: 0x7f0b002c
			public const int PersonalMailMessage = 2131427372;
			
			// aapt resource value: 0x7f0b002d
			public const int PersonalMessage = 2131427373;
			
			// aapt resource value: 0x7f0b0078
			public const int PlusBackground = 2131427448;
			
			// aapt resource value: 0x7f0b0077
			public const int PlusLayout = 2131427447;
			
			// aapt resource value: 0x7f0b0079
			public const int PlusTextView = 2131427449;
			
			// aapt resource value: 0x7f0b0065
			public const int ProductsPhoto = 2131427429;
			
			// aapt resource value: 0x7f0b00a6
			public const int ProgressValueTextView = 2131427494;
			
			// aapt resource value: 0x7f0b00a7
			public const int RadioButtonContent = 2131427495;
			
			// aapt resource value: 0x7f0b00ad
			public const int RadioGroup = 2131427501;
			
			// aapt resource value: 0x7f0b0060
			public const int RegisterButton = 2131427424;
			
			// aapt resource value: 0x7f0b00ae
			public const int RegisterContent = 2131427502;
			
			// aapt resource value: 0x7f0b005a
			public const int RegisterText = 2131427418;
			
			// aapt resource value: 0x7f0b0059
			public const int RegistrationForm = 2131427417;
			
			// aapt resource value: 0x7f0b006d
			public const int RemoveTopicButton = 2131427437;
			
			// aapt resource value: 0x7f0b004d
			public const int RequestedCoumentsContent = 2131427405;
			
			// aapt resource value: 0x7f0b004c
			public const int RequestedDocuments = 2131427404;
			
			// aapt resource value: 0x7f0b0026
			public const int Save = 2131427366;
			
			// aapt resource value: 0x7f0b0095
			public const int SectionLayout = 2131427477;
			
			// aapt resource value: 0x7f0b006a
			public const int SelectAllButton = 2131427434;
			
			// aapt resource value: 0x7f0b00b2
			public const int ShowFlyoutButton = 2131427506;
			
			// aapt resource value: 0x7f0b00af
			public const int Spinner = 2131427503;
			
			// aapt resource value: 0x7f0b00b1
			public const int SpinnerItem = 2131427505;
			
			// aapt resource value: 0x7f0b00b0
			public const int SpinnerText = 2131427504;
			
			// aapt resource value: 0x7f0b006c
			public const int SwitchTopicCopilotLogo = 2131427436;
			
			// aapt resource value: 0x7f0b0093
			public const int SwitchUser = 2131427475;
			
			// aapt resource value: 0x7f0b0070
			public const int SwitchUserCopilotLogo = 2131427440;
			
			// aapt resource value: 0x7f0b00bc
			public const int SwitchUserTextView = 2131427516;
			
			// aapt resource value: 0x7f0b006e
			public const int SynchronizeAllButton = 2131427438;
			
			// aapt resource value: 0x7f0b00a8
			public const int TickImage = 2131427496;
			
			// aapt resource value: 0x7f0b008c
			public const int TickImageView = 2131427468;
			
			// aapt resource value: 0x7f0b00a9
			public const int TickText = 2131427497;
			
			// aapt resource value: 0x7f0b0094
			public const int TitleTextView = 2131427476;
			
			// aapt resource value: 0x7f0b0080
			public const int ToggleButton = 2131427456;
			
			// aapt resource value: 0x7f0b0081
			public const int ToggleButtonImage = 2131427457;
			
			// aapt resource value: 0x7f0b003c
			public const int TopBar = 2131427388;
			
			// aapt resource value: 0x7f0b006f
			public const int TopicGridView = 2131427439;
			
			// aapt resource value: 0x7f0b008a
			public const int TopicsButton = 2131427466;
			
			// aapt resource value: 0x7f0b0091
			public const int UserDetailsContainer = 2131427473;
			
			// aapt resource value: 0x7f0b0090
			public const int UserDropDownElementHeaderEmail = 2131427472;
			
			// aapt resource value: 0x7f0b008f
			public const int UserDropDownElementHeaderTitle = 2131427471;
			
			// aapt resource value: 0x7f0b00b8
			public const int UserDropDownElementTitle = 2131427512;
			
			// aapt resource value: 0x7f0b008e
			public const int UserDropdown = 2131427470;
			
			// aapt resource value: 0x7f0b0071
			public const int UserGridView = 2131427441;
			
			// aapt resource value: 0x7f0b0082
			public const int UserLoginImage = 2131427458;
			
			// aapt resource value: 0x7f0b0029
			public const int UserSegmentConteiner = 2131427369;
			
			// aapt resource value: 0x7f0b00b9
			public const int UserSettings = 2131427513;
			
			// aapt resource value: 0x7f0b0068
			public const int WelcomeContent = 2131427432;
			
			// aapt resource value: 0x7f0b0067
			public const int WelcomeSubtitle = 2131427431;
			
			// aapt resource value: 0x7f0b0066
			public const int WelcomeTextView = 2131427430;
			
			// aapt resource value: 0x7f0b001f
			public const int acceptButton = 2131427359;
			
			// aapt resource value: 0x7f0b001e
			public const int annotType = 2131427358;
			
			// aapt resource value: 0x7f0b001d
			public const int cancelAcceptButton = 2131427357;
			
			// aapt resource value: 0x7f0b000e
			public const int cancelAnnotButton = 2131427342;
			
			// aapt resource value: 0x7f0b0014
			public const int cancelDeleteButton = 2131427348;
			
			// aapt resource value: 0x7f0b0018
			public const int cancelMoreButton = 2131427352;
			
			// aapt resource value: 0x7f0b0009
			public const int cancelSearch = 2131427337;
			
			// aapt resource value: 0x7f0b00bd
			public const int contentFrame = 2131427517;
			
			// aapt resource value: 0x7f0b001a
			public const int copyTextButton = 2131427354;
			
			// aapt resource value: 0x7f0b0016
			public const int deleteButton = 2131427350;
			
			// aapt resource value: 0x7f0b0015
			public const int deleteLabel = 2131427349;
			
			// aapt resource value: 0x7f0b0002
			public const int docNameText = 2131427330;
			
			// aapt resource value: 0x7f0b001b
			public const int editAnnotButton = 2131427355;
			
			// aapt resource value: 0x7f0b000f
			public const int highlightButton = 2131427343;
			
			// aapt resource value: 0x7f0b0074
			public const int icon = 2131427444;
			
			// aapt resource value: 0x7f0b0023
			public const int info = 2131427363;
			
			// aapt resource value: 0x7f0b0012
			public const int inkButton = 2131427346;
			
			// aapt resource value: 0x7f0b00ac
			public const int label = 2131427500;
			
			// aapt resource value: 0x7f0b0003
			public const int linkButton = 2131427331;
			
			// aapt resource value: 0x7f0b0061
			public const int logo = 2131427425;
			
			// aapt resource value: 0x7f0b0020
			public const int lowerButtons = 2131427360;
			
			// aapt resource value: 0x7f0b0007
			public const int moreButton = 2131427335;
			
			// aapt resource value: 0x7f0b0075
			public const int name = 2131427445;
			
			// aapt resource value: 0x7f0b0005
			public const int outlineButton = 2131427333;
			
			// aapt resource value: 0x7f0b0073
			public const int page = 2131427443;
			
			// aapt resource value: 0x7f0b0022
			public const int pageNumber = 2131427362;
			
			// aapt resource value: 0x7f0b0021
			public const int pageSlider = 2131427361;
			
			// aapt resource value: 0x7f0b0019
			public const int printButton = 2131427353;
			
			// aapt resource value: 0x7f0b00aa
			public const int radioButtonContent = 2131427498;
			
			// aapt resource value: 0x7f0b0004
			public const int reflowButton = 2131427332;
			
			// aapt resource value: 0x7f0b0041
			public const int screenContainer = 2131427393;
			
			// aapt resource value: 0x7f0b000b
			public const int searchBack = 2131427339;
			
			// aapt resource value: 0x7f0b0006
			public const int searchButton = 2131427334;
			
			// aapt resource value: 0x7f0b000c
			public const int searchForward = 2131427340;
			
			// aapt resource value: 0x7f0b000a
			public const int searchText = 2131427338;
			
			// aapt resource value: 0x7f0b0011
			public const int strikeOutButton = 2131427345;
			
			// aapt resource value: 0x7f0b0000
			public const int switcher = 2131427328;
			
			// aapt resource value: 0x7f0b00ab
			public const int tick = 2131427499;
			
			// aapt resource value: 0x7f0b0072
			public const int title = 2131427442;
			
			// aapt resource value: 0x7f0b0001
			public const int topBar0Main = 2131427329;
			
			// aapt resource value: 0x7f0b0008
			public const int topBar1Search = 2131427336;
			
			// aapt resource value: 0x7f0b000d
			public const int topBar2Annot = 2131427341;
			
			// aapt resource value: 0x7f0b0013
			public const int topBar3Delete = 2131427347;
			
			// aapt resource value: 0x7f0b0017
			public const int topBar4More = 2131427351;
			
			// aapt resource value: 0x7f0b001c
			public const int topBar5Accept = 2131427356;
			
			// aapt resource value: 0x7f0b0010
			public const int underlineButton = 2131427344;
			
			// aapt resource value: 0x7f0b0076
			public const int webview = 2131427446;
			
			// aapt resource value: 0x7f0b00be
			public const int accountActivity_accountContent = 2131427518;
			
			// aapt resource value: 0x7f0b00bf
			public const int accountActivity_cancel_button = 2131427519;
			
			// aapt resource value: 0x7f0b00c0
			public const int accountActivity_copilot_logo = 2131427520;
			
			// aapt resource value: 0x7f0b00c1
			public const int accountActivity_language_selector = 2131427521;
			
			// aapt resource value: 0x7f0b00c2
			public const int accountActivity_personalMessage = 2131427522;
			
			// aapt resource value: 0x7f0b00c3
			public const int accountActivity_save_button = 2131427523;
			
			// aapt resource value: 0x7f0b00c4
			public const int accountActivity_userSegmentContainer = 2131427524;
			
			// aapt resource value: 0x7f0b00c5
			public const int AccountSettings = 2131427525;
			
			// aapt resource value: 0x7f0b00c6
			public const int agfaid_widget = 2131427526;
			
			// aapt resource value: 0x7f0b00c7
			public const int barcode_layout_with_title = 2131427527;
			
			// aapt resource value: 0x7f0b00c8
			public const int barcode_title = 2131427528;
			
			// aapt resource value: 0x7f0b00c9
			public const int barcodeLayoutTablet = 2131427529;
			
			// aapt resource value: 0x7f0b00ca
			public const int barcodeTextViewTablet = 2131427530;
			
			// aapt resource value: 0x7f0b00cb
			public const int btn_copilot_logo = 2131427531;
			
			// aapt resource value: 0x7f0b00cc
			public const int btn_Flyout = 2131427532;
			
			// aapt resource value: 0x7f0b00cd
			public const int btnCancel = 2131427533;
			
			// aapt resource value: 0x7f0b00ce
			public const int btnCategoryFilter = 2131427534;
			
			// aapt resource value: 0x7f0b00cf
			public const int btnSave = 2131427535;
			
			// aapt resource value: 0x7f0b00d0
			public const int cancelOrderButton = 2131427536;
			
			// aapt resource value: 0x7f0b00d1
			public const int cancelOrderButtonPhone = 2131427537;
			
			// aapt resource value: 0x7f0b00d2
			public const int categoryListView = 2131427538;
			
			// aapt resource value: 0x7f0b00d3
			public const int CheckBoxesLayout = 2131427539;
			
			// aapt resource value: 0x7f0b00d4
			public const int circleToggleButton = 2131427540;
			
			// aapt resource value: 0x7f0b00d5
			public const int circleToggleButtonImage = 2131427541;
			
			// aapt resource value: 0x7f0b00d6
			public const int closeSessionButton = 2131427542;
			
			// aapt resource value: 0x7f0b00d7
			public const int closeSessionButtonPhone = 2131427543;
			
			// aapt resource value: 0x7f0b00d8
			public const int copilot_logo = 2131427544;
			
			// aapt resource value: 0x7f0b00d9
			public const int CRTypefaceSpinnerContent = 2131427545;
			
			// aapt resource value: 0x7f0b00da
			public const int CRTypefaceSpinnerText = 2131427546;
			
			// aapt resource value: 0x7f0b00db
			public const int Email = 2131427547;
			
			// aapt resource value: 0x7f0b00dc
			public const int enterBarcodeLayoutTablet = 2131427548;
			
			// aapt resource value: 0x7f0b00dd
			public const int enterBarcodeTextViewTablet = 2131427549;
			
			// aapt resource value: 0x7f0b00de
			public const int firstname_widget = 2131427550;
			
			// aapt resource value: 0x7f0b00df
			public const int flyout_layout_keep_in_touch_button = 2131427551;
			
			// aapt resource value: 0x7f0b00e0
			public const int flyout_layout_keep_in_touch_button_badge = 2131427552;
			
			// aapt resource value: 0x7f0b00e1
			public const int flyout_layout_language_button = 2131427553;
			
			// aapt resource value: 0x7f0b00e2
			public const int flyout_layout_topics_button = 2131427554;
			
			// aapt resource value: 0x7f0b00e3
			public const int flyout_layout_user_details_container = 2131427555;
			
			// aapt resource value: 0x7f0b00e4
			public const int flyout_layout_user_dropDown_button = 2131427556;
			
			// aapt resource value: 0x7f0b00e5
			public const int flyout_manage_leads_button = 2131427557;
			
			// aapt resource value: 0x7f0b00e6
			public const int flyout_my_account_button = 2131427558;
			
			// aapt resource value: 0x7f0b00e7
			public const int flyout_switch_user_button = 2131427559;
			
			// aapt resource value: 0x7f0b00e8
			public const int flyoutMenu = 2131427560;
			
			// aapt resource value: 0x7f0b00e9
			public const int form_section_list = 2131427561;
			
			// aapt resource value: 0x7f0b00ea
			public const int heading_copilot_logo = 2131427562;
			
			// aapt resource value: 0x7f0b00eb
			public const int homeActivityView = 2131427563;
			
			// aapt resource value: 0x7f0b00ec
			public const int inputBarcodeTextViewTablet = 2131427564;
			
			// aapt resource value: 0x7f0b00ed
			public const int label_edittext = 2131427565;
			
			// aapt resource value: 0x7f0b00ee
			public const int language = 2131427566;
			
			// aapt resource value: 0x7f0b00ef
			public const int language_selection_tick_icon = 2131427567;
			
			// aapt resource value: 0x7f0b00f0
			public const int language_selector_button_text = 2131427568;
			
			// aapt resource value: 0x7f0b00f1
			public const int language_widget = 2131427569;
			
			// aapt resource value: 0x7f0b00f2
			public const int LanguageDropDownListView = 2131427570;
			
			// aapt resource value: 0x7f0b00f3
			public const int lastname_widget = 2131427571;
			
			// aapt resource value: 0x7f0b00f4
			public const int leads_content = 2131427572;
			
			// aapt resource value: 0x7f0b00f5
			public const int loading_content = 2131427573;
			
			// aapt resource value: 0x7f0b00f6
			public const int loadingBar = 2131427574;
			
			// aapt resource value: 0x7f0b00f7
			public const int loadingText = 2131427575;
			
			// aapt resource value: 0x7f0b00f8
			public const int login_activity_content = 2131427576;
			
			// aapt resource value: 0x7f0b00f9
			public const int login_button = 2131427577;
			
			// aapt resource value: 0x7f0b00fa
			public const int login_edittext = 2131427578;
			
			// aapt resource value: 0x7f0b00fb
			public const int login_fragment_content = 2131427579;
			
			// aapt resource value: 0x7f0b00fc
			public const int login_logo = 2131427580;
			
			// aapt resource value: 0x7f0b00fd
			public const int loginPhoneProgressBar = 2131427581;
			
			// aapt resource value: 0x7f0b00fe
			public const int no_file_available_btn_ok = 2131427582;
			
			// aapt resource value: 0x7f0b00ff
			public const int orderformContent = 2131427583;
			
			// aapt resource value: 0x7f0b0100
			public const int organization_edittext = 2131427584;
			
			// aapt resource value: 0x7f0b0101
			public const int password_edittext = 2131427585;
			
			// aapt resource value: 0x7f0b0102
			public const int phone_drawerLayout = 2131427586;
			
			// aapt resource value: 0x7f0b0103
			public const int photoLayoutTablet = 2131427587;
			
			// aapt resource value: 0x7f0b0104
			public const int photoTextViewTablet = 2131427588;
			
			// aapt resource value: 0x7f0b0105
			public const int Plus = 2131427589;
			
			// aapt resource value: 0x7f0b0106
			public const int productMediaGridView = 2131427590;
			
			// aapt resource value: 0x7f0b0107
			public const int products_photo = 2131427591;
			
			// aapt resource value: 0x7f0b0108
			public const int registration_button = 2131427592;
			
			// aapt resource value: 0x7f0b0109
			public const int registration_login_form = 2131427593;
			
			// aapt resource value: 0x7f0b010a
			public const int registration_resgistration_form = 2131427594;
			
			// aapt resource value: 0x7f0b010b
			public const int scanPopUpBarcodeBtnCancle = 2131427595;
			
			// aapt resource value: 0x7f0b010c
			public const int scanPopUpBarcodeBtnEnter = 2131427596;
			
			// aapt resource value: 0x7f0b010d
			public const int scanPopUpBarcodeInEdtBarcode = 2131427597;
			
			// aapt resource value: 0x7f0b010e
			public const int scanPopUpBarcodeInEdtText = 2131427598;
			
			// aapt resource value: 0x7f0b010f
			public const int select_all_button = 2131427599;
			
			// aapt resource value: 0x7f0b0110
			public const int thumb = 2131427600;
			
			// aapt resource value: 0x7f0b0111
			public const int Title = 2131427601;
			
			// aapt resource value: 0x7f0b0112
			public const int top_bar_phone_show_flyout_button = 2131427602;
			
			// aapt resource value: 0x7f0b0113
			public const int topBar_copilot_logo = 2131427603;
			
			// aapt resource value: 0x7f0b0114
			public const int topBar_keepInTouch_button = 2131427604;
			
			// aapt resource value: 0x7f0b0115
			public const int topBar_progress_bar = 2131427605;
			
			// aapt resource value: 0x7f0b0116
			public const int topBar_topics_button = 2131427606;
			
			// aapt resource value: 0x7f0b0117
			public const int TopBarPhone = 2131427607;
			
			// aapt resource value: 0x7f0b0118
			public const int TopBarTab = 2131427608;
			
			// aapt resource value: 0x7f0b0119
			public const int UDRSettingsImage = 2131427609;
			
			// aapt resource value: 0x7f0b011a
			public const int user_login = 2131427610;
			
			// aapt resource value: 0x7f0b011b
			public const int user_name = 2131427611;
			
			// aapt resource value: 0x7f0b011c
			public const int UserDropDownElementEmail = 2131427612;
			
			// aapt resource value: 0x7f0b011d
			public const int UserDropDownHeader = 2131427613;
			
			// aapt resource value: 0x7f0b011e
			public const int welcome_content = 2131427614;
			
			// aapt resource value: 0x7f0b011f
			public const int welcome_subtitle = 2131427615;
			
			// aapt resource value: 0x7f0b0120
			public const int welcome_text = 2131427616;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			// aapt resource value: 0x7f090001
			public const int home_screen_left_weight = 2131296257;
			
			// aapt resource value: 0x7f090000
			public const int home_screen_right_weight = 2131296256;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public const int buttons = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int layout_account_activity = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int layout_account_fragment = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int layout_form_activity = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int layout_form_fragment = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int layout_home_activity = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int layout_home_fragment = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int layout_language_choose_fragment = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int layout_leads_activity = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int layout_leads_details_fragment = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int layout_leads_fragment = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int layout_login_activity = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int layout_login_fragment = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int layout_media_preview_activity = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int layout_start_screen_product = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int layout_switch_topic_activity = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int layout_switch_topic_fragment = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int layout_switch_user_activity = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int layout_switch_user_fragment = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int main = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int outline_entry = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int picker_entry = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int print_dialog = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int textentry = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int view_base_segment = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int view_category_list_child = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int view_category_list_header = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int view_circle_toggle_button = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int view_dropdown_with_popup = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int view_enterbarcode_popup = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int view_flyout_menu = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int view_form_section = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int view_gallery_item = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int view_keep_in_touch_button = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int view_language_drop_button = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int view_language_dropdown = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int view_language_listview_element = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int view_language_popup_view = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int view_leads_list_item = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int view_loading_popup = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int view_login_popup = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int view_media_preview = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int view_media_thumb = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int view_media_thumb_element = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int view_multi_checkbox = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int view_no_file_popup = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int view_progressbar_popup = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int view_radio_button = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int view_radiobutton = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int view_radiogroup = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int view_register_popup = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int view_spinner = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int view_spinner_item = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int view_top_bar = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int view_topic_button = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int view_topic_code_popup = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int view_user_dropdown_element = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int view_user_dropdown_element_header = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int view_user_popup_view = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int zxingscanneractivitylayout = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int zxingscannerfragmentlayout = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int account_activity_layout = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int account_layout = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int circle_toggle_button = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int CRTypefaceSpinnerLayout = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int CustomSegment = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int flyout_layout = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int FormMultiCheckBox = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int FormSection = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int home_activity = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int LanguageDropDownButtonLayout = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int LanguageDropDownLayout = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int LanguageDropDownListView = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int layout_toolbar_copilot_logo = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int leads = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int login = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int login_screen_view = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int MediaThumbCell = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int no_file_available_popup_layout = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int OrderForm = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int scan_popup_barcode = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int SpinnerItem = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int start_screen_product_view = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int top_bar_tab_layout = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int UserDropDownElementHeader = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int UserDropDownElementLayout = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int UserDropDownLayout = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int UserDropDownMainLayout = 2130903127;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f05005a
			public const int AccountDetails = 2131034202;
			
			// aapt resource value: 0x7f050053
			public const int AccountSettings = 2131034195;
			
			// aapt resource value: 0x7f05006f
			public const int AddPhoto = 2131034223;
			
			// aapt resource value: 0x7f05005d
			public const int AddTopic = 2131034205;
			
			// aapt resource value: 0x7f050048
			public const int QuatenexID = 2131034184;
			
			// aapt resource value: 0x7f050058
			public const int AnotherUserSegment = 2131034200;
			
			// aapt resource value: 0x7f050038
			public const int Back = 2131034168;
			
			// aapt resource value: 0x7f05004d
			public const int Barcode = 2131034189;
			
			// aapt resource value: 0x7f050036
			public const int Cancel = 2131034166;
			
			// aapt resource value: 0x7f050068
			public const int CloseSession = 2131034216;
			
			// aapt resource value: 0x7f050078
			public const int Comment = 2131034232;
			
			// aapt resource value: 0x7f050076
			public const int Company = 2131034230;
			
			// aapt resource value: 0x7f050073
			public const int ContactDetails = 2131034227;
			
			// aapt resource value: 0x7f050040
			public const int CouldNotAcountCheckConnection = 2131034176;
			
			// aapt resource value: 0x7f05003e
			public const int CouldNotRegisterAccountCheckConnection = 2131034174;
			
			// aapt resource value: 0x7f050059
			public const int DefaultLanguage = 2131034201;
			
			// aapt resource value: 0x7f050081
			public const int DeselectAll = 2131034241;
			
			// aapt resource value: 0x7f050066
			public const int Done = 2131034214;
			
			// aapt resource value: 0x7f05003a
			public const int Email = 2131034170;
			
			// aapt resource value: 0x7f05006e
			public const int EnterABarcode = 2131034222;
			
			// aapt resource value: 0x7f05006a
			public const int EnterBarcode = 2131034218;
			
			// aapt resource value: 0x7f05003d
			public const int EnterYourPassword = 2131034173;
			
			// aapt resource value: 0x7f050074
			public const int ExtraInformation = 2131034228;
			
			// aapt resource value: 0x7f050049
			public const int FileUnavailable = 2131034185;
			
			// aapt resource value: 0x7f05004a
			public const int FileUnavailableText = 2131034186;
			
			// aapt resource value: 0x7f05004c
			public const int FirstLetterLastName = 2131034188;
			
			// aapt resource value: 0x7f050043
			public const int FirstName = 2131034179;
			
			// aapt resource value: 0x7f050077
			public const int Function = 2131034231;
			
			// aapt resource value: 0x7f050051
			public const int HomeScreenContent = 2131034193;
			
			// aapt resource value: 0x7f050050
			public const int HomeScreenTitle = 2131034192;
			
			// aapt resource value: 0x7f050075
			public const int IWouldLikeToBeContactedByCopilot = 2131034229;
			
			// aapt resource value: 0x7f05006c
			public const int IncorrectEmail = 2131034220;
			
			// aapt resource value: 0x7f05004f
			public const int KeepInTouch = 2131034191;
			
			// aapt resource value: 0x7f050046
			public const int Language = 2131034182;
			
			// aapt resource value: 0x7f050056
			public const int LanguageDropDownText = 2131034198;
			
			// aapt resource value: 0x7f050057
			public const int LanguageDropDownText2 = 2131034199;
			
			// aapt resource value: 0x7f050044
			public const int LastName = 2131034180;
			
			// aapt resource value: 0x7f05007d
			public const int LoadingText = 2131034237;
			
			// aapt resource value: 0x7f05003f
			public const int LoginFailedWrongPassword = 2131034175;
			
			// aapt resource value: 0x7f05006b
			public const int MakePhoto = 2131034219;
			
			// aapt resource value: 0x7f050054
			public const int ManageLeads = 2131034196;
			
			// aapt resource value: 0x7f050079
			public const int NoCameraMessage = 2131034233;
			
			// aapt resource value: 0x7f050041
			public const int NoSuchUser = 2131034177;
			
			// aapt resource value: 0x7f050067
			public const int NotFindTopic = 2131034215;
			
			// aapt resource value: 0x7f05004b
			public const int Ok = 2131034187;
			
			// aapt resource value: 0x7f05003c
			public const int Organization = 2131034172;
			
			// aapt resource value: 0x7f05006d
			public const int Other = 2131034221;
			
			// aapt resource value: 0x7f050045
			public const int Password = 2131034181;
			
			// aapt resource value: 0x7f05005b
			public const int PersonalMailMessage = 2131034203;
			
			// aapt resource value: 0x7f05005c
			public const int PersonalMailMessageInfo = 2131034204;
			
			// aapt resource value: 0x7f050052
			public const int ProgressText = 2131034194;
			
			// aapt resource value: 0x7f050047
			public const int Register = 2131034183;
			
			// aapt resource value: 0x7f050061
			public const int RemoveAlertContent = 2131034209;
			
			// aapt resource value: 0x7f050063
			public const int RemoveAlertNo = 2131034211;
			
			// aapt resource value: 0x7f050060
			public const int RemoveAlertTitle = 2131034208;
			
			// aapt resource value: 0x7f050062
			public const int RemoveAlertYes = 2131034210;
			
			// aapt resource value: 0x7f05005e
			public const int RemoveTopic = 2131034206;
			
			// aapt resource value: 0x7f050072
			public const int RequestedDocuments = 2131034226;
			
			// aapt resource value: 0x7f050037
			public const int Save = 2131034167;
			
			// aapt resource value: 0x7f050069
			public const int ScanBarcode = 2131034217;
			
			// aapt resource value: 0x7f050080
			public const int SelectAll = 2131034240;
			
			// aapt resource value: 0x7f05003b
			public const int SignIn = 2131034171;
			
			// aapt resource value: 0x7f050039
			public const int SignWithInYourEmailAddress = 2131034169;
			
			// aapt resource value: 0x7f050055
			public const int SwitchUser = 2131034197;
			
			// aapt resource value: 0x7f05007c
			public const int SyncFailedAlertButton = 2131034236;
			
			// aapt resource value: 0x7f05007b
			public const int SyncFailedAlertContent = 2131034235;
			
			// aapt resource value: 0x7f05007a
			public const int SyncFailedAlertTitle = 2131034234;
			
			// aapt resource value: 0x7f050082
			public const int SyncInProgress = 2131034242;
			
			// aapt resource value: 0x7f05005f
			public const int SynchronizeAll = 2131034207;
			
			// aapt resource value: 0x7f050071
			public const int TakeANewPhoto = 2131034225;
			
			// aapt resource value: 0x7f050065
			public const int TopicCodeHint = 2131034213;
			
			// aapt resource value: 0x7f050064
			public const int TopicCodePopupTitle = 2131034212;
			
			// aapt resource value: 0x7f05004e
			public const int Topics = 2131034190;
			
			// aapt resource value: 0x7f050070
			public const int UseExistingPhoto = 2131034224;
			
			// aapt resource value: 0x7f05007f
			public const int WelcomeContent = 2131034239;
			
			// aapt resource value: 0x7f05007e
			public const int WelcomeText = 2131034238;
			
			// aapt resource value: 0x7f050042
			public const int YouDontHaveanAccountYet = 2131034178;
			
			// aapt resource value: 0x7f050032
			public const int accept = 2131034162;
			
			// aapt resource value: 0x7f050001
			public const int app_name = 2131034113;
			
			// aapt resource value: 0x7f050005
			public const int cancel = 2131034117;
			
			// aapt resource value: 0x7f05002b
			public const int cannot_open_buffer = 2131034155;
			
			// aapt resource value: 0x7f050028
			public const int cannot_open_document = 2131034152;
			
			// aapt resource value: 0x7f050029
			public const int cannot_open_document_Reason = 2131034153;
			
			// aapt resource value: 0x7f05002a
			public const int cannot_open_file_Path = 2131034154;
			
			// aapt resource value: 0x7f05002e
			public const int choose_value = 2131034158;
			
			// aapt resource value: 0x7f050023
			public const int copied_to_clipboard = 2131034147;
			
			// aapt resource value: 0x7f050012
			public const int copy = 2131034130;
			
			// aapt resource value: 0x7f050033
			public const int copy_text = 2131034163;
			
			// aapt resource value: 0x7f050030
			public const int copy_text_to_the_clipboard = 2131034160;
			
			// aapt resource value: 0x7f050014
			public const int delete = 2131034132;
			
			// aapt resource value: 0x7f05001b
			public const int dismiss = 2131034139;
			
			// aapt resource value: 0x7f050027
			public const int document_has_changes_save_them_ = 2131034151;
			
			// aapt resource value: 0x7f050025
			public const int draw_annotation = 2131034149;
			
			// aapt resource value: 0x7f050017
			public const int edit_annotations = 2131034135;
			
			// aapt resource value: 0x7f05000b
			public const int enter_password = 2131034123;
			
			// aapt resource value: 0x7f05001f
			public const int entering_reflow_mode = 2131034143;
			
			// aapt resource value: 0x7f05002c
			public const int fill_out_text_field = 2131034156;
			
			// aapt resource value: 0x7f050034
			public const int format_currently_not_supported = 2131034164;
			
			// aapt resource value: 0x7f050015
			public const int highlight = 2131034133;
			
			// aapt resource value: 0x7f050018
			public const int ink = 2131034136;
			
			// aapt resource value: 0x7f050020
			public const int leaving_reflow_mode = 2131034144;
			
			// aapt resource value: 0x7f050000
			public const int library_name = 2131034112;
			
			// aapt resource value: 0x7f050031
			public const int more = 2131034161;
			
			// aapt resource value: 0x7f05001e
			public const int no = 2131034142;
			
			// aapt resource value: 0x7f05000f
			public const int no_further_occurrences_found = 2131034127;
			
			// aapt resource value: 0x7f050004
			public const int no_media_hint = 2131034116;
			
			// aapt resource value: 0x7f050003
			public const int no_media_warning = 2131034115;
			
			// aapt resource value: 0x7f050024
			public const int no_text_selected = 2131034148;
			
			// aapt resource value: 0x7f05002f
			public const int not_supported = 2131034159;
			
			// aapt resource value: 0x7f050026
			public const int nothing_to_save = 2131034150;
			
			// aapt resource value: 0x7f05002d
			public const int okay = 2131034157;
			
			// aapt resource value: 0x7f05000a
			public const int outline_title = 2131034122;
			
			// aapt resource value: 0x7f05001c
			public const int parent_directory = 2131034140;
			
			// aapt resource value: 0x7f050009
			public const int picker_title_App_Ver_Dir = 2131034121;
			
			// aapt resource value: 0x7f05001a
			public const int print = 2131034138;
			
			// aapt resource value: 0x7f050021
			public const int print_failed = 2131034145;
			
			// aapt resource value: 0x7f050019
			public const int save = 2131034137;
			
			// aapt resource value: 0x7f050011
			public const int search = 2131034129;
			
			// aapt resource value: 0x7f050006
			public const int search_backwards = 2131034118;
			
			// aapt resource value: 0x7f050008
			public const int search_document = 2131034120;
			
			// aapt resource value: 0x7f050007
			public const int search_forwards = 2131034119;
			
			// aapt resource value: 0x7f05000d
			public const int searching_ = 2131034125;
			
			// aapt resource value: 0x7f050010
			public const int select = 2131034128;
			
			// aapt resource value: 0x7f050022
			public const int select_text = 2131034146;
			
			// aapt resource value: 0x7f050013
			public const int strike_out = 2131034131;
			
			// aapt resource value: 0x7f05000c
			public const int text_not_found = 2131034124;
			
			// aapt resource value: 0x7f05000e
			public const int toggle_links = 2131034126;
			
			// aapt resource value: 0x7f050035
			public const int toggle_reflow_mode = 2131034165;
			
			// aapt resource value: 0x7f050016
			public const int underline = 2131034134;
			
			// aapt resource value: 0x7f050002
			public const int version = 2131034114;
			
			// aapt resource value: 0x7f05001d
			public const int yes = 2131034141;
			
			// aapt resource value: 0x7f050083
			public const int app_error_dialog_try_again = 2131034243;
			
			// aapt resource value: 0x7f050084
			public const int cancel_button_text = 2131034244;
			
			// aapt resource value: 0x7f050085
			public const int dialog_select_image_existing_photo = 2131034245;
			
			// aapt resource value: 0x7f050086
			public const int dialog_select_image_header_text = 2131034246;
			
			// aapt resource value: 0x7f050087
			public const int dialog_select_image_take_photo = 2131034247;
			
			// aapt resource value: 0x7f050088
			public const int employee_add = 2131034248;
			
			// aapt resource value: 0x7f050089
			public const int home_title_back = 2131034249;
			
			// aapt resource value: 0x7f05008a
			public const int home_title_search = 2131034250;
			
			// aapt resource value: 0x7f05008b
			public const int HomeActivity_Categories_Filter_Topbar_Button = 2131034251;
			
			// aapt resource value: 0x7f05008c
			public const int login_activity_error_login_username_discover_already_exists = 2131034252;
			
			// aapt resource value: 0x7f05008d
			public const int login_activity_error_login_username_discover_just = 2131034253;
			
			// aapt resource value: 0x7f05008e
			public const int login_activity_error_login_username_login_attempt = 2131034254;
			
			// aapt resource value: 0x7f05008f
			public const int login_activity_error_login_username_registration = 2131034255;
			
			// aapt resource value: 0x7f050090
			public const int LoginFragmentNewUser = 2131034256;
			
			// aapt resource value: 0x7f050091
			public const int noCameraSupported = 2131034257;
			
			// aapt resource value: 0x7f050092
			public const int progress_loading = 2131034258;
			
			// aapt resource value: 0x7f050093
			public const int save_button_text = 2131034259;
			
			// aapt resource value: 0x7f050094
			public const int select_all = 2131034260;
			
			// aapt resource value: 0x7f050095
			public const int signin_email_password = 2131034261;
			
			// aapt resource value: 0x7f050096
			public const int specifyAnswer = 2131034262;
			
			// aapt resource value: 0x7f050097
			public const int sync_failed_message = 2131034263;
			
			// aapt resource value: 0x7f050098
			public const int sync_failed_title = 2131034264;
			
			// aapt resource value: 0x7f050099
			public const int unselect_all = 2131034265;
			
			// aapt resource value: 0x7f05009a
			public const int updating_media = 2131034266;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			// aapt resource value: 0x7f070000
			public const int AppBaseTheme = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int AppTheme = 2131165185;
			
			// aapt resource value: 0x7f07000c
			public const int ButtonAqua = 2131165196;
			
			// aapt resource value: 0x7f07000d
			public const int GreyButton = 2131165197;
			
			// aapt resource value: 0x7f070008
			public const int NoHeightStretchedHorizontallyView = 2131165192;
			
			// aapt resource value: 0x7f070007
			public const int NoHeightWrappedView = 2131165191;
			
			// aapt resource value: 0x7f07000a
			public const int NoWidthStretchedHorizontallyView = 2131165194;
			
			// aapt resource value: 0x7f070009
			public const int NoWidthStretchedVerticallyView = 2131165193;
			
			// aapt resource value: 0x7f070006
			public const int NoWidthWrappedView = 2131165190;
			
			// aapt resource value: 0x7f070003
			public const int StretchedHorizontallyView = 2131165187;
			
			// aapt resource value: 0x7f070004
			public const int StretchedVerticallyView = 2131165188;
			
			// aapt resource value: 0x7f070002
			public const int StretchedView = 2131165186;
			
			// aapt resource value: 0x7f070005
			public const int WrappedView = 2131165189;
			
			// aapt resource value: 0x7f07000b
			public const int dialog_theme = 2131165195;
			
			// aapt resource value: 0x7f07000e
			public const int DialogTheme = 2131165198;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public class Styleable {
			
			public static int[] TypefaceTextView = new int[] {
					2130771968,
					2130771969};
			
			// aapt resource value: 0
			public const int TypefaceTextView_fontPath = 0;
			
			// aapt resource value: 1
			public const int TypefaceTextView_typeface = 1;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
