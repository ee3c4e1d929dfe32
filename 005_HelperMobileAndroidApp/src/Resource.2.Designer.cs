#pragma warning disable 1591

namespace Helper.Mobile.Android.App {
	
	
	/// <summary>
	///  Declaration of all application resources
	/// </summary>
	public partial class Resource {
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int abc_ab_share_pack_mtrl_alpha = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int abc_action_bar_item_background_material = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int abc_btn_borderless_material = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int abc_btn_check_material = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int abc_btn_check_to_on_mtrl_000 = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int abc_btn_check_to_on_mtrl_015 = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int abc_btn_colored_material = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int abc_btn_default_mtrl_shape = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int abc_btn_radio_material = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int abc_btn_radio_to_on_mtrl_000 = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int abc_btn_radio_to_on_mtrl_015 = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int abc_btn_rating_star_off_mtrl_alpha = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int abc_btn_rating_star_on_mtrl_alpha = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int abc_btn_switch_to_on_mtrl_00001 = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int abc_btn_switch_to_on_mtrl_00012 = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int abc_cab_background_internal_bg = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int abc_cab_background_top_material = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int abc_cab_background_top_mtrl_alpha = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int abc_control_background_material = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int abc_dialog_material_background_dark = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int abc_dialog_material_background_light = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int abc_edit_text_material = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int abc_ic_ab_back_mtrl_am_alpha = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int abc_ic_clear_mtrl_alpha = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int abc_ic_commit_search_api_mtrl_alpha = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int abc_ic_go_search_api_mtrl_alpha = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int abc_ic_menu_cut_mtrl_alpha = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int abc_ic_menu_moreoverflow_mtrl_alpha = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int abc_ic_menu_selectall_mtrl_alpha = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int abc_ic_menu_share_mtrl_alpha = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int abc_ic_search_api_mtrl_alpha = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int abc_ic_voice_search_api_mtrl_alpha = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int abc_item_background_holo_dark = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int abc_item_background_holo_light = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int abc_list_divider_mtrl_alpha = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int abc_list_focused_holo = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int abc_list_longpressed_holo = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int abc_list_pressed_holo_dark = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int abc_list_pressed_holo_light = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int abc_list_selector_background_transition_holo_dark = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int abc_list_selector_background_transition_holo_light = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int abc_list_selector_disabled_holo_dark = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int abc_list_selector_disabled_holo_light = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int abc_list_selector_holo_dark = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int abc_list_selector_holo_light = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int abc_menu_hardkey_panel_mtrl_mult = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int abc_popup_background_mtrl_mult = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int abc_ratingbar_full_material = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int abc_scrubber_control_off_mtrl_alpha = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int abc_scrubber_primary_mtrl_alpha = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int abc_scrubber_track_mtrl_alpha = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int abc_seekbar_thumb_material = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int abc_seekbar_track_material = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int abc_spinner_mtrl_am_alpha = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int abc_spinner_textfield_background_material = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int abc_switch_thumb_material = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int abc_switch_track_mtrl_alpha = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int abc_tab_indicator_material = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int abc_tab_indicator_mtrl_alpha = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int abc_text_cursor_material = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int abc_textfield_activated_mtrl_alpha = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int abc_textfield_default_mtrl_alpha = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int abc_textfield_search_activated_mtrl_alpha = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int abc_textfield_search_default_mtrl_alpha = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int abc_textfield_search_material = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int actionbar_button_background = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int badge_background = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int black_alpha_corner = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int black_box = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int button_alpha_dark = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int button_alpha_white = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int button_bluegray = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int button_green = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int button_orange = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int button_red = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int button_task_add = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int button_text = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int checkbox = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int checked_circle_green = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int checked_green = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int dialog_background = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int dialog_permission_header = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int edit_border_gray = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int edit_chat = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int edit_search = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int edit_topsearch = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int frame_white = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int gender_female = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int gender_male = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int gradient_black = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int gray_box = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int ic_action_pop_background = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int ic_border_bottom_gray = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int ic_border_bottom_gray_focused = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int ic_border_bottom_green = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int ic_comment_bg = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int ic_dropdown_button_bg = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int ic_dropdown_button_bg_checked = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int ic_dropdown_button_bg_checked_pressed = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int ic_dropdown_button_bg_pressed = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int ic_edit_border_disabled = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int ic_edit_border_gray = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int ic_edit_border_gray_focused = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int ic_edit_search_bg2 = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int ic_frame_border_gray = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int ic_image_select_camera = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int ic_tab_arrow = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int ic_tab_line = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int ic_tab_line2 = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int image_add_background = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int itembar = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int itembar_gray = 2130837619;
			
			// aapt resource value: 0x7f020074
			public const int label_background = 2130837620;
			
			// aapt resource value: 0x7f020075
			public const int label_checkable = 2130837621;
			
			// aapt resource value: 0x7f020076
			public const int list_item_background = 2130837622;
			
			// aapt resource value: 0x7f020077
			public const int list_item_background_frame = 2130837623;
			
			// aapt resource value: 0x7f020078
			public const int list_item_background_gray = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int list_item_check_background = 2130837625;
			
			// aapt resource value: 0x7f02007a
			public const int local_image_camera = 2130837626;
			
			// aapt resource value: 0x7f02007b
			public const int main_checkedview = 2130837627;
			
			// aapt resource value: 0x7f02008d
			public const int notification_template_icon_bg = 2130837645;
			
			// aapt resource value: 0x7f02007c
			public const int progress_horizontal_green = 2130837628;
			
			// aapt resource value: 0x7f02007d
			public const int progressbar_comment = 2130837629;
			
			// aapt resource value: 0x7f02007e
			public const int radiobutton = 2130837630;
			
			// aapt resource value: 0x7f02007f
			public const int tabstrip_background = 2130837631;
			
			// aapt resource value: 0x7f020080
			public const int task_popmenu_background = 2130837632;
			
			// aapt resource value: 0x7f020081
			public const int task_popmenu_button = 2130837633;
			
			// aapt resource value: 0x7f020082
			public const int task_popmenu_button_left = 2130837634;
			
			// aapt resource value: 0x7f020083
			public const int task_popmenu_button_right = 2130837635;
			
			// aapt resource value: 0x7f020084
			public const int user_album_defaultimage_background = 2130837636;
			
			// aapt resource value: 0x7f020085
			public const int vpi__tab_indicator = 2130837637;
			
			// aapt resource value: 0x7f020086
			public const int vpi__tab_selected_focused_holo = 2130837638;
			
			// aapt resource value: 0x7f020087
			public const int vpi__tab_selected_holo = 2130837639;
			
			// aapt resource value: 0x7f020088
			public const int vpi__tab_selected_pressed_holo = 2130837640;
			
			// aapt resource value: 0x7f020089
			public const int vpi__tab_unselected_focused_holo = 2130837641;
			
			// aapt resource value: 0x7f02008a
			public const int vpi__tab_unselected_holo = 2130837642;
			
			// aapt resource value: 0x7f02008b
			public const int vpi__tab_unselected_pressed_holo = 2130837643;
			
			// aapt resource value: 0x7f02008c
			public const int white_corner_box = 2130837644;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f0700ec
			public const int AccepterSuccess = 2131165420;
			
			// aapt resource value: 0x7f0700eb
			public const int AccepterTime = 2131165419;
			
			// aapt resource value: 0x7f0700e8
			public const int AccepterUserImage = 2131165416;
			
			// aapt resource value: 0x7f0700e9
			public const int AccepterUserInfo = 2131165417;
			
			// aapt resource value: 0x7f0700ea
			public const int AccepterUserName = 2131165418;
			
			// aapt resource value: 0x7f070137
			public const int ActionAdd = 2131165495;
			
			// aapt resource value: 0x7f07012d
			public const int ActionBack = 2131165485;
			
			// aapt resource value: 0x7f070130
			public const int ActionButton = 2131165488;
			
			// aapt resource value: 0x7f070135
			public const int ActionCancel = 2131165493;
			
			// aapt resource value: 0x7f070134
			public const int ActionComplaint = 2131165492;
			
			// aapt resource value: 0x7f070132
			public const int ActionDelete = 2131165490;
			
			// aapt resource value: 0x7f070133
			public const int ActionDontLike = 2131165491;
			
			// aapt resource value: 0x7f0700b8
			public const int ActionMsg = 2131165368;
			
			// aapt resource value: 0x7f070131
			public const int ActionSearch = 2131165489;
			
			// aapt resource value: 0x7f070136
			public const int ActionSelectAll = 2131165494;
			
			// aapt resource value: 0x7f0700b6
			public const int ActionUser = 2131165366;
			
			// aapt resource value: 0x7f070117
			public const int AddImageButton = 2131165463;
			
			// aapt resource value: 0x7f07008b
			public const int Address = 2131165323;
			
			// aapt resource value: 0x7f0700af
			public const int AlbumChecked = 2131165359;
			
			// aapt resource value: 0x7f0700ad
			public const int AlbumName = 2131165357;
			
			// aapt resource value: 0x7f0700ae
			public const int AlbumNum = 2131165358;
			
			// aapt resource value: 0x7f07011a
			public const int BadTag = 2131165466;
			
			// aapt resource value: 0x7f070105
			public const int BadgeAccepted = 2131165445;
			
			// aapt resource value: 0x7f0700b9
			public const int BadgeMsg = 2131165369;
			
			// aapt resource value: 0x7f0700bd
			public const int BadgeMyTask = 2131165373;
			
			// aapt resource value: 0x7f0700bb
			public const int BadgeTask = 2131165371;
			
			// aapt resource value: 0x7f0700b7
			public const int BadgeUserDot = 2131165367;
			
			// aapt resource value: 0x7f0700f4
			public const int Bottom = 2131165428;
			
			// aapt resource value: 0x7f070060
			public const int BtnActionSave = 2131165280;
			
			// aapt resource value: 0x7f070091
			public const int BtnAdd = 2131165329;
			
			// aapt resource value: 0x7f0700b4
			public const int BtnCheckCode = 2131165364;
			
			// aapt resource value: 0x7f07012a
			public const int BtnClear = 2131165482;
			
			// aapt resource value: 0x7f070113
			public const int BtnDelete = 2131165459;
			
			// aapt resource value: 0x7f070129
			public const int BtnExit = 2131165481;
			
			// aapt resource value: 0x7f07008f
			public const int BtnLogin = 2131165327;
			
			// aapt resource value: 0x7f07012e
			public const int BtnSearch = 2131165486;
			
			// aapt resource value: 0x7f070079
			public const int BtnSubmit = 2131165305;
			
			// aapt resource value: 0x7f0700df
			public const int CheckBox = 2131165407;
			
			// aapt resource value: 0x7f0700b5
			public const int CheckCode = 2131165365;
			
			// aapt resource value: 0x7f0700b0
			public const int CheckedView = 2131165360;
			
			// aapt resource value: 0x7f07006a
			public const int CityName = 2131165290;
			
			// aapt resource value: 0x7f0700f3
			public const int CommentContent = 2131165427;
			
			// aapt resource value: 0x7f0700e4
			public const int CommentInput = 2131165412;
			
			// aapt resource value: 0x7f07006b
			public const int CommentInputBox = 2131165291;
			
			// aapt resource value: 0x7f07006c
			public const int CommentInput_Button = 2131165292;
			
			// aapt resource value: 0x7f07006e
			public const int CommentInput_Content = 2131165294;
			
			// aapt resource value: 0x7f07006d
			public const int CommentInput_Progress = 2131165293;
			
			// aapt resource value: 0x7f07006f
			public const int CommentList = 2131165295;
			
			// aapt resource value: 0x7f070070
			public const int CommentList_More = 2131165296;
			
			// aapt resource value: 0x7f0700f1
			public const int CommentTime = 2131165425;
			
			// aapt resource value: 0x7f0700ef
			public const int CommentUserImage = 2131165423;
			
			// aapt resource value: 0x7f0700f0
			public const int CommentUserName = 2131165424;
			
			// aapt resource value: 0x7f070073
			public const int Complaint1 = 2131165299;
			
			// aapt resource value: 0x7f070074
			public const int Complaint2 = 2131165300;
			
			// aapt resource value: 0x7f070075
			public const int Complaint3 = 2131165301;
			
			// aapt resource value: 0x7f070076
			public const int Complaint4 = 2131165302;
			
			// aapt resource value: 0x7f070077
			public const int ComplaintCustom = 2131165303;
			
			// aapt resource value: 0x7f070078
			public const int Content = 2131165304;
			
			// aapt resource value: 0x7f070064
			public const int CurrentCity = 2131165284;
			
			// aapt resource value: 0x7f07007f
			public const int Day = 2131165311;
			
			// aapt resource value: 0x7f070119
			public const int DefaultImage = 2131165465;
			
			// aapt resource value: 0x7f07007c
			public const int DialogButtonCancel = 2131165308;
			
			// aapt resource value: 0x7f07007b
			public const int DialogButtonConfirm = 2131165307;
			
			// aapt resource value: 0x7f07007a
			public const int DialogText = 2131165306;
			
			// aapt resource value: 0x7f070081
			public const int DialogTips = 2131165313;
			
			// aapt resource value: 0x7f07008a
			public const int Distance = 2131165322;
			
			// aapt resource value: 0x7f070102
			public const int DontLikeTag = 2131165442;
			
			// aapt resource value: 0x7f070101
			public const int DontLikeTagItem = 2131165441;
			
			// aapt resource value: 0x7f070104
			public const int DontLikeUser = 2131165444;
			
			// aapt resource value: 0x7f070103
			public const int DontLikeUserItem = 2131165443;
			
			// aapt resource value: 0x7f0700be
			public const int DrawerLayout = 2131165374;
			
			// aapt resource value: 0x7f070085
			public const int EmptyView = 2131165317;
			
			// aapt resource value: 0x7f070124
			public const int EmptyView_Album = 2131165476;
			
			// aapt resource value: 0x7f070086
			public const int ErrorView = 2131165318;
			
			// aapt resource value: 0x7f070082
			public const int ErrorViewIcon = 2131165314;
			
			// aapt resource value: 0x7f070084
			public const int ErrorViewRetryBtn = 2131165316;
			
			// aapt resource value: 0x7f070083
			public const int ErrorViewText = 2131165315;
			
			// aapt resource value: 0x7f070065
			public const int ExpandableListView = 2131165285;
			
			// aapt resource value: 0x7f070090
			public const int HelperNum = 2131165328;
			
			// aapt resource value: 0x7f0700ca
			public const int Image = 2131165386;
			
			// aapt resource value: 0x7f0700e3
			public const int ImageFrame = 2131165411;
			
			// aapt resource value: 0x7f07009e
			public const int ImageView = 2131165342;
			
			// aapt resource value: 0x7f07009d
			public const int Indicator = 2131165341;
			
			// aapt resource value: 0x7f0700a0
			public const int ItemBarArrow = 2131165344;
			
			// aapt resource value: 0x7f0700a4
			public const int ItemBarBadge = 2131165348;
			
			// aapt resource value: 0x7f0700a2
			public const int ItemBarIcon = 2131165346;
			
			// aapt resource value: 0x7f0700a3
			public const int ItemBarName = 2131165347;
			
			// aapt resource value: 0x7f0700a1
			public const int ItemBarNameBox = 2131165345;
			
			// aapt resource value: 0x7f0700a6
			public const int ItemBarText = 2131165350;
			
			// aapt resource value: 0x7f0700a5
			public const int ItemBarTips = 2131165349;
			
			// aapt resource value: 0x7f0700f8
			public const int Line = 2131165432;
			
			// aapt resource value: 0x7f070069
			public const int ListGroupText = 2131165289;
			
			// aapt resource value: 0x7f0700a7
			public const int ListItemText = 2131165351;
			
			// aapt resource value: 0x7f07008d
			public const int ListView = 2131165325;
			
			// aapt resource value: 0x7f070066
			public const int Loading = 2131165286;
			
			// aapt resource value: 0x7f0700aa
			public const int LocalAlbum = 2131165354;
			
			// aapt resource value: 0x7f0700ab
			public const int LocalAlbumName = 2131165355;
			
			// aapt resource value: 0x7f0700b2
			public const int LocationAddress = 2131165362;
			
			// aapt resource value: 0x7f0700b1
			public const int LocationName = 2131165361;
			
			// aapt resource value: 0x7f07008e
			public const int LoginView = 2131165326;
			
			// aapt resource value: 0x7f0700c0
			public const int MainLeftMenu = 2131165376;
			
			// aapt resource value: 0x7f0700bc
			public const int MainTabCall = 2131165372;
			
			// aapt resource value: 0x7f0700ba
			public const int MainTabTask = 2131165370;
			
			// aapt resource value: 0x7f0700c7
			public const int MapView = 2131165383;
			
			// aapt resource value: 0x7f07007e
			public const int Month = 2131165310;
			
			// aapt resource value: 0x7f0700a8
			public const int MoreLoadingProgress = 2131165352;
			
			// aapt resource value: 0x7f0700a9
			public const int MoreLoadingText = 2131165353;
			
			// aapt resource value: 0x7f0700cb
			public const int MsgType = 2131165387;
			
			// aapt resource value: 0x7f070106
			public const int NewTaskBroadcast = 2131165446;
			
			// aapt resource value: 0x7f0700ac
			public const int OverLayer = 2131165356;
			
			// aapt resource value: 0x7f0700b3
			public const int Phone = 2131165363;
			
			// aapt resource value: 0x7f07009f
			public const int Progress = 2131165343;
			
			// aapt resource value: 0x7f070068
			public const int QuickBox = 2131165288;
			
			// aapt resource value: 0x7f070067
			public const int QuickText = 2131165287;
			
			// aapt resource value: 0x7f070072
			public const int RadioGroup = 2131165298;
			
			// aapt resource value: 0x7f070080
			public const int RecyclerView = 2131165312;
			
			// aapt resource value: 0x7f07008c
			public const int RefreshLayout = 2131165324;
			
			// aapt resource value: 0x7f0700f2
			public const int Reply = 2131165426;
			
			// aapt resource value: 0x7f070061
			public const int Root = 2131165281;
			
			// aapt resource value: 0x7f0700f6
			public const int ScrollView = 2131165430;
			
			// aapt resource value: 0x7f07012c
			public const int SearchBox = 2131165484;
			
			// aapt resource value: 0x7f070063
			public const int SearchKeyword = 2131165283;
			
			// aapt resource value: 0x7f0700c6
			public const int Settings = 2131165382;
			
			// aapt resource value: 0x7f0700dc
			public const int SettingsAboutUs = 2131165404;
			
			// aapt resource value: 0x7f0700da
			public const int SettingsClearCache = 2131165402;
			
			// aapt resource value: 0x7f0700d9
			public const int SettingsFontSize = 2131165401;
			
			// aapt resource value: 0x7f0700db
			public const int SettingsUpgrade = 2131165403;
			
			// aapt resource value: 0x7f0700dd
			public const int TAAcceptedNum = 2131165405;
			
			// aapt resource value: 0x7f0700de
			public const int TAAcceptedSuccNum = 2131165406;
			
			// aapt resource value: 0x7f070114
			public const int TabStrip = 2131165460;
			
			// aapt resource value: 0x7f07000a
			public const int TagImageUrl = 2131165194;
			
			// aapt resource value: 0x7f07000c
			public const int TagListItemPosition = 2131165196;
			
			// aapt resource value: 0x7f07000d
			public const int TagView1 = 2131165197;
			
			// aapt resource value: 0x7f07000e
			public const int TagView2 = 2131165198;
			
			// aapt resource value: 0x7f0700e6
			public const int TaskAcceptAmount = 2131165414;
			
			// aapt resource value: 0x7f0700ed
			public const int TaskAcceptAmountInfo = 2131165421;
			
			// aapt resource value: 0x7f0700ee
			public const int TaskAcceptAmountTitle = 2131165422;
			
			// aapt resource value: 0x7f0700e7
			public const int TaskAcceptContent = 2131165415;
			
			// aapt resource value: 0x7f0700e2
			public const int TaskAccepted = 2131165410;
			
			// aapt resource value: 0x7f070116
			public const int TaskAcceptedTime = 2131165462;
			
			// aapt resource value: 0x7f070099
			public const int TaskAccepter = 2131165337;
			
			// aapt resource value: 0x7f07009a
			public const int TaskAccepterName = 2131165338;
			
			// aapt resource value: 0x7f0700fd
			public const int TaskAccepterNum = 2131165437;
			
			// aapt resource value: 0x7f0700e5
			public const int TaskAddress = 2131165413;
			
			// aapt resource value: 0x7f070112
			public const int TaskAge = 2131165458;
			
			// aapt resource value: 0x7f0700fa
			public const int TaskAssigned = 2131165434;
			
			// aapt resource value: 0x7f0700f9
			public const int TaskBadCount = 2131165433;
			
			// aapt resource value: 0x7f0700f5
			public const int TaskBtnAccept = 2131165429;
			
			// aapt resource value: 0x7f070108
			public const int TaskBtnComment = 2131165448;
			
			// aapt resource value: 0x7f070098
			public const int TaskComment = 2131165336;
			
			// aapt resource value: 0x7f070100
			public const int TaskCommentNum = 2131165440;
			
			// aapt resource value: 0x7f070095
			public const int TaskContent = 2131165333;
			
			// aapt resource value: 0x7f070107
			public const int TaskContentFullText = 2131165447;
			
			// aapt resource value: 0x7f070094
			public const int TaskDateCreated = 2131165332;
			
			// aapt resource value: 0x7f070110
			public const int TaskExpires = 2131165456;
			
			// aapt resource value: 0x7f070111
			public const int TaskGender = 2131165457;
			
			// aapt resource value: 0x7f070096
			public const int TaskImage = 2131165334;
			
			// aapt resource value: 0x7f07010e
			public const int TaskListEnd = 2131165454;
			
			// aapt resource value: 0x7f07010f
			public const int TaskListLoading = 2131165455;
			
			// aapt resource value: 0x7f07010d
			public const int TaskPopAccept = 2131165453;
			
			// aapt resource value: 0x7f07010b
			public const int TaskPopBad = 2131165451;
			
			// aapt resource value: 0x7f07010c
			public const int TaskPopComment = 2131165452;
			
			// aapt resource value: 0x7f07010a
			public const int TaskPopComplaint = 2131165450;
			
			// aapt resource value: 0x7f07009b
			public const int TaskRemainTime = 2131165339;
			
			// aapt resource value: 0x7f0700fb
			public const int TaskTabAccepter = 2131165435;
			
			// aapt resource value: 0x7f0700fc
			public const int TaskTabAccepterTitle = 2131165436;
			
			// aapt resource value: 0x7f0700fe
			public const int TaskTabComment = 2131165438;
			
			// aapt resource value: 0x7f0700ff
			public const int TaskTabCommentTitle = 2131165439;
			
			// aapt resource value: 0x7f070109
			public const int TaskTips = 2131165449;
			
			// aapt resource value: 0x7f070093
			public const int TaskTitle = 2131165331;
			
			// aapt resource value: 0x7f070092
			public const int TaskUnReadMsg = 2131165330;
			
			// aapt resource value: 0x7f0700e0
			public const int TaskUserImage = 2131165408;
			
			// aapt resource value: 0x7f0700e1
			public const int TaskUserName = 2131165409;
			
			// aapt resource value: 0x7f070097
			public const int TaskViewCount = 2131165335;
			
			// aapt resource value: 0x7f0700f7
			public const int TaskWaiting = 2131165431;
			
			// aapt resource value: 0x7f07012b
			public const int TextKeyword = 2131165483;
			
			// aapt resource value: 0x7f070071
			public const int TextView = 2131165297;
			
			// aapt resource value: 0x7f0700c8
			public const int Time = 2131165384;
			
			// aapt resource value: 0x7f0700c9
			public const int Title = 2131165385;
			
			// aapt resource value: 0x7f07000b
			public const int ToolBar = 2131165195;
			
			// aapt resource value: 0x7f070062
			public const int Top = 2131165282;
			
			// aapt resource value: 0x7f070118
			public const int UploadTextView = 2131165464;
			
			// aapt resource value: 0x7f070120
			public const int UserAccepted = 2131165472;
			
			// aapt resource value: 0x7f070115
			public const int UserAcceptedBox = 2131165461;
			
			// aapt resource value: 0x7f070121
			public const int UserAcceptedNum = 2131165473;
			
			// aapt resource value: 0x7f07011c
			public const int UserAge = 2131165468;
			
			// aapt resource value: 0x7f0700c5
			public const int UserAlbum = 2131165381;
			
			// aapt resource value: 0x7f070125
			public const int UserAlbumList = 2131165477;
			
			// aapt resource value: 0x7f0700c2
			public const int UserBadTag = 2131165378;
			
			// aapt resource value: 0x7f070126
			public const int UserBirthday = 2131165478;
			
			// aapt resource value: 0x7f0700c3
			public const int UserBlacks = 2131165379;
			
			// aapt resource value: 0x7f0700c1
			public const int UserBox = 2131165377;
			
			// aapt resource value: 0x7f070127
			public const int UserCity = 2131165479;
			
			// aapt resource value: 0x7f07011b
			public const int UserCoverImage = 2131165467;
			
			// aapt resource value: 0x7f070089
			public const int UserGender = 2131165321;
			
			// aapt resource value: 0x7f07011d
			public const int UserHeight = 2131165469;
			
			// aapt resource value: 0x7f070087
			public const int UserImage = 2131165319;
			
			// aapt resource value: 0x7f070128
			public const int UserImageItem = 2131165480;
			
			// aapt resource value: 0x7f070088
			public const int UserNickName = 2131165320;
			
			// aapt resource value: 0x7f0700c4
			public const int UserPoints = 2131165380;
			
			// aapt resource value: 0x7f07011f
			public const int UserSign = 2131165471;
			
			// aapt resource value: 0x7f070122
			public const int UserTask = 2131165474;
			
			// aapt resource value: 0x7f070123
			public const int UserTaskBox = 2131165475;
			
			// aapt resource value: 0x7f07011e
			public const int UserWeight = 2131165470;
			
			// aapt resource value: 0x7f07009c
			public const int ViewPager = 2131165340;
			
			// aapt resource value: 0x7f0700bf
			public const int Viewpager = 2131165375;
			
			// aapt resource value: 0x7f07012f
			public const int WebView = 2131165487;
			
			// aapt resource value: 0x7f07007d
			public const int Year = 2131165309;
			
			// aapt resource value: 0x7f0700cc
			public const int action0 = 2131165388;
			
			// aapt resource value: 0x7f070051
			public const int action_bar = 2131165265;
			
			// aapt resource value: 0x7f070001
			public const int action_bar_activity_content = 2131165185;
			
			// aapt resource value: 0x7f070050
			public const int action_bar_container = 2131165264;
			
			// aapt resource value: 0x7f07004c
			public const int action_bar_root = 2131165260;
			
			// aapt resource value: 0x7f070002
			public const int action_bar_spinner = 2131165186;
			
			// aapt resource value: 0x7f070032
			public const int action_bar_subtitle = 2131165234;
			
			// aapt resource value: 0x7f070031
			public const int action_bar_title = 2131165233;
			
			// aapt resource value: 0x7f070052
			public const int action_context_bar = 2131165266;
			
			// aapt resource value: 0x7f0700d0
			public const int action_divider = 2131165392;
			
			// aapt resource value: 0x7f070003
			public const int action_menu_divider = 2131165187;
			
			// aapt resource value: 0x7f070004
			public const int action_menu_presenter = 2131165188;
			
			// aapt resource value: 0x7f07004e
			public const int action_mode_bar = 2131165262;
			
			// aapt resource value: 0x7f07004d
			public const int action_mode_bar_stub = 2131165261;
			
			// aapt resource value: 0x7f070033
			public const int action_mode_close_button = 2131165235;
			
			// aapt resource value: 0x7f070034
			public const int activity_chooser_view_content = 2131165236;
			
			// aapt resource value: 0x7f070040
			public const int alertTitle = 2131165248;
			
			// aapt resource value: 0x7f070021
			public const int always = 2131165217;
			
			// aapt resource value: 0x7f07001e
			public const int beginning = 2131165214;
			
			// aapt resource value: 0x7f070029
			public const int bottom = 2131165225;
			
			// aapt resource value: 0x7f07002b
			public const int bottomLeft = 2131165227;
			
			// aapt resource value: 0x7f07002c
			public const int bottomRight = 2131165228;
			
			// aapt resource value: 0x7f070030
			public const int bottoom = 2131165232;
			
			// aapt resource value: 0x7f07003b
			public const int buttonPanel = 2131165243;
			
			// aapt resource value: 0x7f0700cd
			public const int cancel_action = 2131165389;
			
			// aapt resource value: 0x7f07002f
			public const int center = 2131165231;
			
			// aapt resource value: 0x7f070049
			public const int checkbox = 2131165257;
			
			// aapt resource value: 0x7f0700d3
			public const int chronometer = 2131165395;
			
			// aapt resource value: 0x7f070022
			public const int collapseActionView = 2131165218;
			
			// aapt resource value: 0x7f070041
			public const int contentPanel = 2131165249;
			
			// aapt resource value: 0x7f070047
			public const int custom = 2131165255;
			
			// aapt resource value: 0x7f070046
			public const int customPanel = 2131165254;
			
			// aapt resource value: 0x7f07004f
			public const int decor_content_parent = 2131165263;
			
			// aapt resource value: 0x7f070037
			public const int default_activity_button = 2131165239;
			
			// aapt resource value: 0x7f070012
			public const int disableHome = 2131165202;
			
			// aapt resource value: 0x7f070053
			public const int edit_query = 2131165267;
			
			// aapt resource value: 0x7f07001f
			public const int end = 2131165215;
			
			// aapt resource value: 0x7f0700d8
			public const int end_padder = 2131165400;
			
			// aapt resource value: 0x7f070035
			public const int expand_activities_button = 2131165237;
			
			// aapt resource value: 0x7f070048
			public const int expanded_menu = 2131165256;
			
			// aapt resource value: 0x7f070005
			public const int home = 2131165189;
			
			// aapt resource value: 0x7f070013
			public const int homeAsUp = 2131165203;
			
			// aapt resource value: 0x7f070039
			public const int icon = 2131165241;
			
			// aapt resource value: 0x7f070023
			public const int ifRoom = 2131165219;
			
			// aapt resource value: 0x7f070036
			public const int image = 2131165238;
			
			// aapt resource value: 0x7f0700d7
			public const int info = 2131165399;
			
			// aapt resource value: 0x7f070000
			public const int item_touch_helper_previous_elevation = 2131165184;
			
			// aapt resource value: 0x7f0700d1
			public const int line1 = 2131165393;
			
			// aapt resource value: 0x7f0700d5
			public const int line3 = 2131165397;
			
			// aapt resource value: 0x7f07000f
			public const int listMode = 2131165199;
			
			// aapt resource value: 0x7f070038
			public const int list_item = 2131165240;
			
			// aapt resource value: 0x7f0700cf
			public const int media_actions = 2131165391;
			
			// aapt resource value: 0x7f070020
			public const int middle = 2131165216;
			
			// aapt resource value: 0x7f070019
			public const int multiply = 2131165209;
			
			// aapt resource value: 0x7f070024
			public const int never = 2131165220;
			
			// aapt resource value: 0x7f070014
			public const int none = 2131165204;
			
			// aapt resource value: 0x7f070010
			public const int normal = 2131165200;
			
			// aapt resource value: 0x7f07003d
			public const int parentPanel = 2131165245;
			
			// aapt resource value: 0x7f070006
			public const int progress_circular = 2131165190;
			
			// aapt resource value: 0x7f070007
			public const int progress_horizontal = 2131165191;
			
			// aapt resource value: 0x7f07004b
			public const int radio = 2131165259;
			
			// aapt resource value: 0x7f07001a
			public const int screen = 2131165210;
			
			// aapt resource value: 0x7f070045
			public const int scrollIndicatorDown = 2131165253;
			
			// aapt resource value: 0x7f070042
			public const int scrollIndicatorUp = 2131165250;
			
			// aapt resource value: 0x7f070043
			public const int scrollView = 2131165251;
			
			// aapt resource value: 0x7f070055
			public const int search_badge = 2131165269;
			
			// aapt resource value: 0x7f070054
			public const int search_bar = 2131165268;
			
			// aapt resource value: 0x7f070056
			public const int search_button = 2131165270;
			
			// aapt resource value: 0x7f07005b
			public const int search_close_btn = 2131165275;
			
			// aapt resource value: 0x7f070057
			public const int search_edit_frame = 2131165271;
			
			// aapt resource value: 0x7f07005d
			public const int search_go_btn = 2131165277;
			
			// aapt resource value: 0x7f070058
			public const int search_mag_icon = 2131165272;
			
			// aapt resource value: 0x7f070059
			public const int search_plate = 2131165273;
			
			// aapt resource value: 0x7f07005a
			public const int search_src_text = 2131165274;
			
			// aapt resource value: 0x7f07005e
			public const int search_voice_btn = 2131165278;
			
			// aapt resource value: 0x7f07005f
			public const int select_dialog_listview = 2131165279;
			
			// aapt resource value: 0x7f07004a
			public const int shortcut = 2131165258;
			
			// aapt resource value: 0x7f070015
			public const int showCustom = 2131165205;
			
			// aapt resource value: 0x7f070016
			public const int showHome = 2131165206;
			
			// aapt resource value: 0x7f070017
			public const int showTitle = 2131165207;
			
			// aapt resource value: 0x7f07003c
			public const int spacer = 2131165244;
			
			// aapt resource value: 0x7f070008
			public const int split_action_bar = 2131165192;
			
			// aapt resource value: 0x7f07001b
			public const int src_atop = 2131165211;
			
			// aapt resource value: 0x7f07001c
			public const int src_in = 2131165212;
			
			// aapt resource value: 0x7f07001d
			public const int src_over = 2131165213;
			
			// aapt resource value: 0x7f0700ce
			public const int status_bar_latest_event_content = 2131165390;
			
			// aapt resource value: 0x7f07005c
			public const int submit_area = 2131165276;
			
			// aapt resource value: 0x7f070011
			public const int tabMode = 2131165201;
			
			// aapt resource value: 0x7f0700d6
			public const int text = 2131165398;
			
			// aapt resource value: 0x7f0700d4
			public const int text2 = 2131165396;
			
			// aapt resource value: 0x7f070044
			public const int textSpacerNoButtons = 2131165252;
			
			// aapt resource value: 0x7f0700d2
			public const int time = 2131165394;
			
			// aapt resource value: 0x7f07003a
			public const int title = 2131165242;
			
			// aapt resource value: 0x7f07003f
			public const int title_template = 2131165247;
			
			// aapt resource value: 0x7f07002a
			public const int top = 2131165226;
			
			// aapt resource value: 0x7f07002d
			public const int topLeft = 2131165229;
			
			// aapt resource value: 0x7f07003e
			public const int topPanel = 2131165246;
			
			// aapt resource value: 0x7f07002e
			public const int topRight = 2131165230;
			
			// aapt resource value: 0x7f070027
			public const int triangle = 2131165223;
			
			// aapt resource value: 0x7f070028
			public const int underline = 2131165224;
			
			// aapt resource value: 0x7f070009
			public const int up = 2131165193;
			
			// aapt resource value: 0x7f070018
			public const int useLogo = 2131165208;
			
			// aapt resource value: 0x7f070025
			public const int withText = 2131165221;
			
			// aapt resource value: 0x7f070026
			public const int wrap_content = 2131165222;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			// aapt resource value: 0x7f0b0001
			public const int abc_config_activityDefaultDur = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public const int abc_config_activityShortDur = 2131427330;
			
			// aapt resource value: 0x7f0b0000
			public const int abc_max_action_buttons = 2131427328;
			
			// aapt resource value: 0x7f0b0003
			public const int cancel_button_image_alpha = 2131427331;
			
			// aapt resource value: 0x7f0b0005
			public const int default_circle_indicator_orientation = 2131427333;
			
			// aapt resource value: 0x7f0b0006
			public const int default_title_indicator_footer_indicator_style = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public const int default_title_indicator_line_position = 2131427335;
			
			// aapt resource value: 0x7f0b0008
			public const int default_underline_indicator_fade_delay = 2131427336;
			
			// aapt resource value: 0x7f0b0009
			public const int default_underline_indicator_fade_length = 2131427337;
			
			// aapt resource value: 0x7f0b0004
			public const int status_bar_notification_info_maxnum = 2131427332;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f040000
			public const int abc_action_bar_title_item = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int abc_action_bar_up_container = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int abc_action_bar_view_list_nav_layout = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int abc_action_menu_item_layout = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int abc_action_menu_layout = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int abc_action_mode_bar = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int abc_action_mode_close_item_material = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int abc_activity_chooser_view = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int abc_activity_chooser_view_list_item = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int abc_alert_dialog_button_bar_material = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int abc_alert_dialog_material = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int abc_dialog_title_material = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int abc_expanded_menu_layout = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int abc_list_menu_item_checkbox = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int abc_list_menu_item_icon = 2130968590;
			
			// aapt resource value: 0x7f04000f
			public const int abc_list_menu_item_layout = 2130968591;
			
			// aapt resource value: 0x7f040010
			public const int abc_list_menu_item_radio = 2130968592;
			
			// aapt resource value: 0x7f040011
			public const int abc_popup_menu_item_layout = 2130968593;
			
			// aapt resource value: 0x7f040012
			public const int abc_screen_content_include = 2130968594;
			
			// aapt resource value: 0x7f040013
			public const int abc_screen_simple = 2130968595;
			
			// aapt resource value: 0x7f040014
			public const int abc_screen_simple_overlay_action_mode = 2130968596;
			
			// aapt resource value: 0x7f040015
			public const int abc_screen_toolbar = 2130968597;
			
			// aapt resource value: 0x7f040016
			public const int abc_search_dropdown_item_icons_2line = 2130968598;
			
			// aapt resource value: 0x7f040017
			public const int abc_search_view = 2130968599;
			
			// aapt resource value: 0x7f040018
			public const int abc_select_dialog_material = 2130968600;
			
			// aapt resource value: 0x7f040019
			public const int action_button = 2130968601;
			
			// aapt resource value: 0x7f04001a
			public const int city = 2130968602;
			
			// aapt resource value: 0x7f04001b
			public const int city_group = 2130968603;
			
			// aapt resource value: 0x7f04001c
			public const int city_item = 2130968604;
			
			// aapt resource value: 0x7f04001d
			public const int comment_input_view = 2130968605;
			
			// aapt resource value: 0x7f04001e
			public const int comment_view = 2130968606;
			
			// aapt resource value: 0x7f04001f
			public const int comment_view_item = 2130968607;
			
			// aapt resource value: 0x7f040020
			public const int complaint = 2130968608;
			
			// aapt resource value: 0x7f040021
			public const int dialog_alert = 2130968609;
			
			// aapt resource value: 0x7f040022
			public const int dialog_confirm = 2130968610;
			
			// aapt resource value: 0x7f040023
			public const int dialog_dateview = 2130968611;
			
			// aapt resource value: 0x7f040024
			public const int dialog_list = 2130968612;
			
			// aapt resource value: 0x7f040025
			public const int dialog_loading = 2130968613;
			
			// aapt resource value: 0x7f040026
			public const int dialog_permission = 2130968614;
			
			// aapt resource value: 0x7f040027
			public const int errorview = 2130968615;
			
			// aapt resource value: 0x7f040028
			public const int helper_list = 2130968616;
			
			// aapt resource value: 0x7f040029
			public const int helper_list_item = 2130968617;
			
			// aapt resource value: 0x7f04002a
			public const int home = 2130968618;
			
			// aapt resource value: 0x7f04002b
			public const int home_header = 2130968619;
			
			// aapt resource value: 0x7f04002c
			public const int home_helper_item = 2130968620;
			
			// aapt resource value: 0x7f04002d
			public const int home_task_item = 2130968621;
			
			// aapt resource value: 0x7f04002e
			public const int image_viewer = 2130968622;
			
			// aapt resource value: 0x7f04002f
			public const int image_viewer_fragment = 2130968623;
			
			// aapt resource value: 0x7f040030
			public const int itembar = 2130968624;
			
			// aapt resource value: 0x7f040031
			public const int list_item_check = 2130968625;
			
			// aapt resource value: 0x7f040032
			public const int list_item_text = 2130968626;
			
			// aapt resource value: 0x7f040033
			public const int loading_more = 2130968627;
			
			// aapt resource value: 0x7f040034
			public const int loading_more_footer = 2130968628;
			
			// aapt resource value: 0x7f040035
			public const int local_image = 2130968629;
			
			// aapt resource value: 0x7f040036
			public const int local_image_album = 2130968630;
			
			// aapt resource value: 0x7f040037
			public const int local_image_camera = 2130968631;
			
			// aapt resource value: 0x7f040038
			public const int local_image_item = 2130968632;
			
			// aapt resource value: 0x7f040039
			public const int local_image_item_single = 2130968633;
			
			// aapt resource value: 0x7f04003a
			public const int location = 2130968634;
			
			// aapt resource value: 0x7f04003b
			public const int location_item = 2130968635;
			
			// aapt resource value: 0x7f04003c
			public const int login = 2130968636;
			
			// aapt resource value: 0x7f04003d
			public const int main = 2130968637;
			
			// aapt resource value: 0x7f04003e
			public const int main_left_layout = 2130968638;
			
			// aapt resource value: 0x7f04003f
			public const int map = 2130968639;
			
			// aapt resource value: 0x7f040040
			public const int msg = 2130968640;
			
			// aapt resource value: 0x7f040041
			public const int msg_item = 2130968641;
			
			// aapt resource value: 0x7f040042
			public const int msg_unread = 2130968642;
			
			// aapt resource value: 0x7f040043
			public const int msg_unread_item = 2130968643;
			
			// aapt resource value: 0x7f040044
			public const int notification_media_action = 2130968644;
			
			// aapt resource value: 0x7f040045
			public const int notification_media_cancel_action = 2130968645;
			
			// aapt resource value: 0x7f040046
			public const int notification_template_big_media = 2130968646;
			
			// aapt resource value: 0x7f040047
			public const int notification_template_big_media_narrow = 2130968647;
			
			// aapt resource value: 0x7f040048
			public const int notification_template_lines = 2130968648;
			
			// aapt resource value: 0x7f040049
			public const int notification_template_media = 2130968649;
			
			// aapt resource value: 0x7f04004a
			public const int notification_template_part_chronometer = 2130968650;
			
			// aapt resource value: 0x7f04004b
			public const int notification_template_part_time = 2130968651;
			
			// aapt resource value: 0x7f04004c
			public const int select_dialog_item_material = 2130968652;
			
			// aapt resource value: 0x7f04004d
			public const int select_dialog_multichoice_material = 2130968653;
			
			// aapt resource value: 0x7f04004e
			public const int select_dialog_singlechoice_material = 2130968654;
			
			// aapt resource value: 0x7f04004f
			public const int settings = 2130968655;
			
			// aapt resource value: 0x7f040050
			public const int startup = 2130968656;
			
			// aapt resource value: 0x7f040051
			public const int support_simple_spinner_dropdown_item = 2130968657;
			
			// aapt resource value: 0x7f040052
			public const int ta_accepted_task = 2130968658;
			
			// aapt resource value: 0x7f040053
			public const int ta_accepted_task_item = 2130968659;
			
			// aapt resource value: 0x7f040054
			public const int ta_album = 2130968660;
			
			// aapt resource value: 0x7f040055
			public const int ta_album_item = 2130968661;
			
			// aapt resource value: 0x7f040056
			public const int ta_task = 2130968662;
			
			// aapt resource value: 0x7f040057
			public const int ta_task_item = 2130968663;
			
			// aapt resource value: 0x7f040058
			public const int task = 2130968664;
			
			// aapt resource value: 0x7f040059
			public const int task_accept = 2130968665;
			
			// aapt resource value: 0x7f04005a
			public const int task_accepter_item = 2130968666;
			
			// aapt resource value: 0x7f04005b
			public const int task_comment_item = 2130968667;
			
			// aapt resource value: 0x7f04005c
			public const int task_detail = 2130968668;
			
			// aapt resource value: 0x7f04005d
			public const int task_dont_like = 2130968669;
			
			// aapt resource value: 0x7f04005e
			public const int task_header = 2130968670;
			
			// aapt resource value: 0x7f04005f
			public const int task_item = 2130968671;
			
			// aapt resource value: 0x7f040060
			public const int task_item_popmenu = 2130968672;
			
			// aapt resource value: 0x7f040061
			public const int task_list_footer = 2130968673;
			
			// aapt resource value: 0x7f040062
			public const int task_new = 2130968674;
			
			// aapt resource value: 0x7f040063
			public const int task_new_image_item = 2130968675;
			
			// aapt resource value: 0x7f040064
			public const int user_accepted_task = 2130968676;
			
			// aapt resource value: 0x7f040065
			public const int user_accepted_task_action = 2130968677;
			
			// aapt resource value: 0x7f040066
			public const int user_accepted_task_fragment = 2130968678;
			
			// aapt resource value: 0x7f040067
			public const int user_accepted_task_item = 2130968679;
			
			// aapt resource value: 0x7f040068
			public const int user_album = 2130968680;
			
			// aapt resource value: 0x7f040069
			public const int user_album_item = 2130968681;
			
			// aapt resource value: 0x7f04006a
			public const int user_badtag = 2130968682;
			
			// aapt resource value: 0x7f04006b
			public const int user_badtag_item = 2130968683;
			
			// aapt resource value: 0x7f04006c
			public const int user_black = 2130968684;
			
			// aapt resource value: 0x7f04006d
			public const int user_black_item = 2130968685;
			
			// aapt resource value: 0x7f04006e
			public const int user_detail = 2130968686;
			
			// aapt resource value: 0x7f04006f
			public const int user_height = 2130968687;
			
			// aapt resource value: 0x7f040070
			public const int user_image = 2130968688;
			
			// aapt resource value: 0x7f040071
			public const int user_new = 2130968689;
			
			// aapt resource value: 0x7f040072
			public const int user_nickname = 2130968690;
			
			// aapt resource value: 0x7f040073
			public const int user_person_info = 2130968691;
			
			// aapt resource value: 0x7f040074
			public const int user_sign = 2130968692;
			
			// aapt resource value: 0x7f040075
			public const int user_task = 2130968693;
			
			// aapt resource value: 0x7f040076
			public const int user_weight = 2130968694;
			
			// aapt resource value: 0x7f040077
			public const int webview = 2130968695;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Menu {
			
			// aapt resource value: 0x7f0d0000
			public const int action_button = 2131558400;
			
			// aapt resource value: 0x7f0d0001
			public const int action_search = 2131558401;
			
			// aapt resource value: 0x7f0d0002
			public const int sys_msg = 2131558402;
			
			// aapt resource value: 0x7f0d0003
			public const int task_detail = 2131558403;
			
			// aapt resource value: 0x7f0d0004
			public const int user_accepted_task = 2131558404;
			
			// aapt resource value: 0x7f0d0005
			public const int user_album = 2131558405;
			
			// aapt resource value: 0x7f0d0006
			public const int user_badtag = 2131558406;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public class Mipmap {
			
			// aapt resource value: 0x7f030000
			public const int ic_action_add = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int ic_action_back = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int ic_action_delete = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int ic_action_msg = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int ic_action_msg2 = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int ic_action_overflow = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int ic_action_search = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int ic_action_user = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int ic_album_gray = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int ic_blackuser = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int ic_checkbox = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int ic_checkbox_bluegray = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int ic_checked_disabled = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int ic_checked_green = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int ic_delete = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int ic_edit_clear = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int ic_edit_key = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int ic_edit_phone = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int ic_edit_search_gray = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int ic_fail = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int ic_female = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int ic_image_add = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int ic_image_checked = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int ic_image_unchecked = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int ic_itembar_arrow = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int ic_launcher = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int ic_male = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int ic_map_marker = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int ic_notify = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int ic_noview = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int ic_permission = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int ic_phone_small = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int ic_points = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int ic_radio = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int ic_radio_checked = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int ic_settings_gray = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int ic_task_comment = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int ic_user_dfimage = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int startup_text = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int user_df_image = 2130903079;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
	}
}
#pragma warning restore 1591
