#pragma warning disable 1591

namespace com.weltatro.timetracker10.android
{
	/// <summary>
	///  This class was automatically generated and should not be edited.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		public partial class Layout
		{
			
			// aapt resource value: 0x7f0b0000
			public const int abc_action_bar_title_item = 2131361792;
			
			// aapt resource value: 0x7f0b0001
			public const int abc_action_bar_up_container = 2131361793;
			
			// aapt resource value: 0x7f0b0002
			public const int abc_action_bar_view_list_nav_layout = 2131361794;
			
			// aapt resource value: 0x7f0b0003
			public const int abc_action_menu_item_layout = 2131361795;
			
			// aapt resource value: 0x7f0b0004
			public const int abc_action_menu_layout = 2131361796;
			
			// aapt resource value: 0x7f0b0005
			public const int abc_action_mode_bar = 2131361797;
			
			// aapt resource value: 0x7f0b0006
			public const int abc_action_mode_close_item_material = 2131361798;
			
			// aapt resource value: 0x7f0b0007
			public const int abc_activity_chooser_view = 2131361799;
			
			// aapt resource value: 0x7f0b0008
			public const int abc_activity_chooser_view_list_item = 2131361800;
			
			// aapt resource value: 0x7f0b0009
			public const int abc_alert_dialog_button_bar_material = 2131361801;
			
			// aapt resource value: 0x7f0b000a
			public const int abc_alert_dialog_material = 2131361802;
			
			// aapt resource value: 0x7f0b000b
			public const int abc_alert_dialog_title_material = 2131361803;
			
			// aapt resource value: 0x7f0b000c
			public const int abc_dialog_title_material = 2131361804;
			
			// aapt resource value: 0x7f0b000d
			public const int abc_expanded_menu_layout = 2131361805;
			
			// aapt resource value: 0x7f0b000e
			public const int abc_list_menu_item_checkbox = 2131361806;
			
			// aapt resource value: 0x7f0b000f
			public const int abc_list_menu_item_icon = 2131361807;
			
			// aapt resource value: 0x7f0b0010
			public const int abc_list_menu_item_layout = 2131361808;
			
			// aapt resource value: 0x7f0b0011
			public const int abc_list_menu_item_radio = 2131361809;
			
			// aapt resource value: 0x7f0b0012
			public const int abc_popup_menu_header_item_layout = 2131361810;
			
			// aapt resource value: 0x7f0b0013
			public const int abc_popup_menu_item_layout = 2131361811;
			
			// aapt resource value: 0x7f0b0014
			public const int abc_screen_content_include = 2131361812;
			
			// aapt resource value: 0x7f0b0015
			public const int abc_screen_simple = 2131361813;
			
			// aapt resource value: 0x7f0b0016
			public const int abc_screen_simple_overlay_action_mode = 2131361814;
			
			// aapt resource value: 0x7f0b0017
			public const int abc_screen_toolbar = 2131361815;
			
			// aapt resource value: 0x7f0b0018
			public const int abc_search_dropdown_item_icons_2line = 2131361816;
			
			// aapt resource value: 0x7f0b0019
			public const int abc_search_view = 2131361817;
			
			// aapt resource value: 0x7f0b001a
			public const int abc_select_dialog_material = 2131361818;
			
			// aapt resource value: 0x7f0b001b
			public const int about = 2131361819;
			
			// aapt resource value: 0x7f0b001c
			public const int AbsenceLimit = 2131361820;
			
			// aapt resource value: 0x7f0b001d
			public const int AbsenceRequest = 2131361821;
			
			// aapt resource value: 0x7f0b001e
			public const int AbsenceRequestList = 2131361822;
			
			// aapt resource value: 0x7f0b001f
			public const int ActionBarLayout = 2131361823;
			
			// aapt resource value: 0x7f0b0020
			public const int activity_w_drawer = 2131361824;
			
			// aapt resource value: 0x7f0b0021
			public const int activity_wo_drawer = 2131361825;
			
			// aapt resource value: 0x7f0b0022
			public const int app_bar = 2131361826;
			
			// aapt resource value: 0x7f0b0023
			public const int app_bar_w_tabs = 2131361827;
			
			// aapt resource value: 0x7f0b0024
			public const int app_info_header = 2131361828;
			
			// aapt resource value: 0x7f0b0025
			public const int BarcodeToolbar = 2131361829;
			
			// aapt resource value: 0x7f0b0026
			public const int ChangePasswordDialog = 2131361830;
			
			// aapt resource value: 0x7f0b0027
			public const int Clockings = 2131361831;
			
			// aapt resource value: 0x7f0b0028
			public const int DatabaseTables = 2131361832;
			
			// aapt resource value: 0x7f0b0029
			public const int DatabaseTablesCompactLayout = 2131361833;
			
			// aapt resource value: 0x7f0b002a
			public const int DatabaseTablesCompactRow = 2131361834;
			
			// aapt resource value: 0x7f0b002b
			public const int DatabaseTablesRegularLayout = 2131361835;
			
			// aapt resource value: 0x7f0b002c
			public const int DatabaseTablesRegularRow = 2131361836;
			
			// aapt resource value: 0x7f0b002d
			public const int DatabaseTablesRowDetail = 2131361837;
			
			// aapt resource value: 0x7f0b002e
			public const int DayBalances = 2131361838;
			
			// aapt resource value: 0x7f0b002f
			public const int design_bottom_navigation_item = 2131361839;
			
			// aapt resource value: 0x7f0b0030
			public const int design_bottom_sheet_dialog = 2131361840;
			
			// aapt resource value: 0x7f0b0031
			public const int design_layout_snackbar = 2131361841;
			
			// aapt resource value: 0x7f0b0032
			public const int design_layout_snackbar_include = 2131361842;
			
			// aapt resource value: 0x7f0b0033
			public const int design_layout_tab_icon = 2131361843;
			
			// aapt resource value: 0x7f0b0034
			public const int design_layout_tab_text = 2131361844;
			
			// aapt resource value: 0x7f0b0035
			public const int design_menu_item_action_area = 2131361845;
			
			// aapt resource value: 0x7f0b0036
			public const int design_navigation_item = 2131361846;
			
			// aapt resource value: 0x7f0b0037
			public const int design_navigation_item_header = 2131361847;
			
			// aapt resource value: 0x7f0b0038
			public const int design_navigation_item_separator = 2131361848;
			
			// aapt resource value: 0x7f0b0039
			public const int design_navigation_item_subheader = 2131361849;
			
			// aapt resource value: 0x7f0b003a
			public const int design_navigation_menu = 2131361850;
			
			// aapt resource value: 0x7f0b003b
			public const int design_navigation_menu_item = 2131361851;
			
			// aapt resource value: 0x7f0b003c
			public const int design_text_input_password_icon = 2131361852;
			
			// aapt resource value: 0x7f0b003d
			public const int designer_item_cell = 2131361853;
			
			// aapt resource value: 0x7f0b003e
			public const int DesignerDialog = 2131361854;
			
			// aapt resource value: 0x7f0b003f
			public const int DesignerItem = 2131361855;
			
			// aapt resource value: 0x7f0b0040
			public const int Details = 2131361856;
			
			// aapt resource value: 0x7f0b0041
			public const int DetailsActivity = 2131361857;
			
			// aapt resource value: 0x7f0b0042
			public const int FieldControl = 2131361858;
			
			// aapt resource value: 0x7f0b0043
			public const int FilterableList = 2131361859;
			
			// aapt resource value: 0x7f0b0044
			public const int FilterDialog = 2131361860;
			
			// aapt resource value: 0x7f0b0045
			public const int HeaderLayout = 2131361861;
			
			// aapt resource value: 0x7f0b0046
			public const int ItemMultiSelectorDialog = 2131361862;
			
			// aapt resource value: 0x7f0b0047
			public const int ItemSelectorDialog = 2131361863;
			
			// aapt resource value: 0x7f0b0048
			public const int large_text_edit = 2131361864;
			
			// aapt resource value: 0x7f0b0049
			public const int Login = 2131361865;
			
			// aapt resource value: 0x7f0b004a
			public const int LookupDialog = 2131361866;
			
			// aapt resource value: 0x7f0b004b
			public const int Main = 2131361867;
			
			// aapt resource value: 0x7f0b004c
			public const int MenuListItem = 2131361868;
			
			// aapt resource value: 0x7f0b004d
			public const int MenuListSeparator = 2131361869;
			
			// aapt resource value: 0x7f0b004e
			public const int nav_drawer_header = 2131361870;
			
			// aapt resource value: 0x7f0b004f
			public const int notification_action = 2131361871;
			
			// aapt resource value: 0x7f0b0050
			public const int notification_action_tombstone = 2131361872;
			
			// aapt resource value: 0x7f0b0051
			public const int notification_media_action = 2131361873;
			
			// aapt resource value: 0x7f0b0052
			public const int notification_media_cancel_action = 2131361874;
			
			// aapt resource value: 0x7f0b0053
			public const int notification_template_big_media = 2131361875;
			
			// aapt resource value: 0x7f0b0054
			public const int notification_template_big_media_custom = 2131361876;
			
			// aapt resource value: 0x7f0b0055
			public const int notification_template_big_media_narrow = 2131361877;
			
			// aapt resource value: 0x7f0b0056
			public const int notification_template_big_media_narrow_custom = 2131361878;
			
			// aapt resource value: 0x7f0b0057
			public const int notification_template_custom_big = 2131361879;
			
			// aapt resource value: 0x7f0b0058
			public const int notification_template_icon_group = 2131361880;
			
			// aapt resource value: 0x7f0b0059
			public const int notification_template_lines_media = 2131361881;
			
			// aapt resource value: 0x7f0b005a
			public const int notification_template_media = 2131361882;
			
			// aapt resource value: 0x7f0b005b
			public const int notification_template_media_custom = 2131361883;
			
			// aapt resource value: 0x7f0b005c
			public const int notification_template_part_chronometer = 2131361884;
			
			// aapt resource value: 0x7f0b005d
			public const int notification_template_part_time = 2131361885;
			
			// aapt resource value: 0x7f0b005e
			public const int OfflinePinCodeDialog = 2131361886;
			
			// aapt resource value: 0x7f0b005f
			public const int Pager = 2131361887;
			
			// aapt resource value: 0x7f0b0060
			public const int ProjectHours = 2131361888;
			
			// aapt resource value: 0x7f0b0061
			public const int ProjectHoursList = 2131361889;
			
			// aapt resource value: 0x7f0b0062
			public const int select_dialog_item_material = 2131361890;
			
			// aapt resource value: 0x7f0b0063
			public const int select_dialog_multichoice_material = 2131361891;
			
			// aapt resource value: 0x7f0b0064
			public const int select_dialog_singlechoice_material = 2131361892;
			
			// aapt resource value: 0x7f0b0065
			public const int ServiceOptionsDialog = 2131361893;
			
			// aapt resource value: 0x7f0b0066
			public const int settings = 2131361894;
			
			// aapt resource value: 0x7f0b0067
			public const int Splash = 2131361895;
			
			// aapt resource value: 0x7f0b0068
			public const int support_simple_spinner_dropdown_item = 2131361896;
			
			// aapt resource value: 0x7f0b0069
			public const int swipe_row = 2131361897;
			
			// aapt resource value: 0x7f0b006a
			public const int SyncMonitorStatus = 2131361898;
			
			// aapt resource value: 0x7f0b006b
			public const int SyncMonitorTransactions = 2131361899;
			
			// aapt resource value: 0x7f0b006c
			public const int tab_bar = 2131361900;
			
			// aapt resource value: 0x7f0b006d
			public const int tab_switcher = 2131361901;
			
			// aapt resource value: 0x7f0b006e
			public const int Test = 2131361902;
			
			// aapt resource value: 0x7f0b006f
			public const int TimeRegNotes = 2131361903;
			
			// aapt resource value: 0x7f0b0070
			public const int TokenLayout = 2131361904;
			
			// aapt resource value: 0x7f0b0071
			public const int tooltip = 2131361905;
			
			// aapt resource value: 0x7f0b0072
			public const int TransactionEditor = 2131361906;
			
			// aapt resource value: 0x7f0b0073
			public const int WageCodeHours = 2131361907;
			
			// aapt resource value: 0x7f0b0074
			public const int WorkOrderHours = 2131361908;
			
			// aapt resource value: 0x7f0b0075
			public const int WorkOrderHoursList = 2131361909;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f0a0000
			public const int ApplicationName = 2131492864;
			
			// aapt resource value: 0x7f0a0002
			public const int Hello = 2131492866;
			
			// aapt resource value: 0x7f0a0004
			public const int abc_action_bar_home_description = 2131492868;
			
			// aapt resource value: 0x7f0a0005
			public const int abc_action_bar_home_description_format = 2131492869;
			
			// aapt resource value: 0x7f0a0006
			public const int abc_action_bar_home_subtitle_description_format = 2131492870;
			
			// aapt resource value: 0x7f0a0007
			public const int abc_action_bar_up_description = 2131492871;
			
			// aapt resource value: 0x7f0a0008
			public const int abc_action_menu_overflow_description = 2131492872;
			
			// aapt resource value: 0x7f0a0009
			public const int abc_action_mode_done = 2131492873;
			
			// aapt resource value: 0x7f0a000a
			public const int abc_activity_chooser_view_see_all = 2131492874;
			
			// aapt resource value: 0x7f0a000b
			public const int abc_activitychooserview_choose_application = 2131492875;
			
			// aapt resource value: 0x7f0a000c
			public const int abc_capital_off = 2131492876;
			
			// aapt resource value: 0x7f0a000d
			public const int abc_capital_on = 2131492877;
			
			// aapt resource value: 0x7f0a000e
			public const int abc_font_family_body_1_material = 2131492878;
			
			// aapt resource value: 0x7f0a000f
			public const int abc_font_family_body_2_material = 2131492879;
			
			// aapt resource value: 0x7f0a0010
			public const int abc_font_family_button_material = 2131492880;
			
			// aapt resource value: 0x7f0a0011
			public const int abc_font_family_caption_material = 2131492881;
			
			// aapt resource value: 0x7f0a0012
			public const int abc_font_family_display_1_material = 2131492882;
			
			// aapt resource value: 0x7f0a0013
			public const int abc_font_family_display_2_material = 2131492883;
			
			// aapt resource value: 0x7f0a0014
			public const int abc_font_family_display_3_material = 2131492884;
			
			// aapt resource value: 0x7f0a0015
			public const int abc_font_family_display_4_material = 2131492885;
			
			// aapt resource value: 0x7f0a0016
			public const int abc_font_family_headline_material = 2131492886;
			
			// aapt resource value: 0x7f0a0017
			public const int abc_font_family_menu_material = 2131492887;
			
			// aapt resource value: 0x7f0a0018
			public const int abc_font_family_subhead_material = 2131492888;
			
			// aapt resource value: 0x7f0a0019
			public const int abc_font_family_title_material = 2131492889;
			
			// aapt resource value: 0x7f0a001a
			public const int abc_search_hint = 2131492890;
			
			// aapt resource value: 0x7f0a001b
			public const int abc_searchview_description_clear = 2131492891;
			
			// aapt resource value: 0x7f0a001c
			public const int abc_searchview_description_query = 2131492892;
			
			// aapt resource value: 0x7f0a001d
			public const int abc_searchview_description_search = 2131492893;
			
			// aapt resource value: 0x7f0a001e
			public const int abc_searchview_description_submit = 2131492894;
			
			// aapt resource value: 0x7f0a001f
			public const int abc_searchview_description_voice = 2131492895;
			
			// aapt resource value: 0x7f0a0020
			public const int abc_shareactionprovider_share_with = 2131492896;
			
			// aapt resource value: 0x7f0a0021
			public const int abc_shareactionprovider_share_with_application = 2131492897;
			
			// aapt resource value: 0x7f0a0022
			public const int abc_toolbar_collapse_description = 2131492898;
			
			// aapt resource value: 0x7f0a0023
			public const int appbar_scrolling_view_behavior = 2131492899;
			
			// aapt resource value: 0x7f0a0024
			public const int bottom_sheet_behavior = 2131492900;
			
			// aapt resource value: 0x7f0a0025
			public const int character_counter_pattern = 2131492901;
			
			// aapt resource value: 0x7f0a0001
			public const int CloseDrawer = 2131492865;
			
			// aapt resource value: 0x7f0a0026
			public const int library_name = 2131492902;
			
			// aapt resource value: 0x7f0a0003
			public const int OpenDrawer = 2131492867;
			
			// aapt resource value: 0x7f0a0027
			public const int password_toggle_content_description = 2131492903;
			
			// aapt resource value: 0x7f0a0028
			public const int path_password_eye = 2131492904;
			
			// aapt resource value: 0x7f0a0029
			public const int path_password_eye_mask_strike_through = 2131492905;
			
			// aapt resource value: 0x7f0a002a
			public const int path_password_eye_mask_visible = 2131492906;
			
			// aapt resource value: 0x7f0a002b
			public const int path_password_strike_through = 2131492907;
			
			// aapt resource value: 0x7f0a002c
			public const int search_menu_title = 2131492908;
			
			// aapt resource value: 0x7f0a002d
			public const int status_bar_notification_info_overflow = 2131492909;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public partial class Raw
		{
			
			// aapt resource value: 0x7f070000
			public const int gesture = 2131427328;
			
			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw()
			{
			}
		}
	}
}
#pragma warning restore 1591
