#pragma warning disable 1591

namespace ELBENOR.Droid {
    
    
    public partial class Resource {
        
        public partial class String {
            
            // aapt resource value: 0x7f060047
            public const int ApplicationName = 2131099719;
            
            // aapt resource value: 0x7f060046
            public const int Hello = 2131099718;
            
            // aapt resource value: 0x7f06002e
            public const int abc_action_bar_home_description = 2131099694;
            
            // aapt resource value: 0x7f06002f
            public const int abc_action_bar_home_description_format = 2131099695;
            
            // aapt resource value: 0x7f060030
            public const int abc_action_bar_home_subtitle_description_format = 2131099696;
            
            // aapt resource value: 0x7f060031
            public const int abc_action_bar_up_description = 2131099697;
            
            // aapt resource value: 0x7f060032
            public const int abc_action_menu_overflow_description = 2131099698;
            
            // aapt resource value: 0x7f060033
            public const int abc_action_mode_done = 2131099699;
            
            // aapt resource value: 0x7f060034
            public const int abc_activity_chooser_view_see_all = 2131099700;
            
            // aapt resource value: 0x7f060035
            public const int abc_activitychooserview_choose_application = 2131099701;
            
            // aapt resource value: 0x7f060036
            public const int abc_capital_off = 2131099702;
            
            // aapt resource value: 0x7f060037
            public const int abc_capital_on = 2131099703;
            
            // aapt resource value: 0x7f060038
            public const int abc_search_hint = 2131099704;
            
            // aapt resource value: 0x7f060039
            public const int abc_searchview_description_clear = 2131099705;
            
            // aapt resource value: 0x7f06003a
            public const int abc_searchview_description_query = 2131099706;
            
            // aapt resource value: 0x7f06003b
            public const int abc_searchview_description_search = 2131099707;
            
            // aapt resource value: 0x7f06003c
            public const int abc_searchview_description_submit = 2131099708;
            
            // aapt resource value: 0x7f06003d
            public const int abc_searchview_description_voice = 2131099709;
            
            // aapt resource value: 0x7f06003e
            public const int abc_shareactionprovider_share_with = 2131099710;
            
            // aapt resource value: 0x7f06003f
            public const int abc_shareactionprovider_share_with_application = 2131099711;
            
            // aapt resource value: 0x7f060040
            public const int abc_toolbar_collapse_description = 2131099712;
            
            // aapt resource value: 0x7f060045
            public const int app_name = 2131099717;
            
            // aapt resource value: 0x7f060042
            public const int appbar_scrolling_view_behavior = 2131099714;
            
            // aapt resource value: 0x7f060001
            public const int auth_google_play_services_client_facebook_display_name = 2131099649;
            
            // aapt resource value: 0x7f060000
            public const int auth_google_play_services_client_google_display_name = 2131099648;
            
            // aapt resource value: 0x7f060043
            public const int bottom_sheet_behavior = 2131099715;
            
            // aapt resource value: 0x7f060044
            public const int character_counter_pattern = 2131099716;
            
            // aapt resource value: 0x7f060018
            public const int common_google_play_services_api_unavailable_text = 2131099672;
            
            // aapt resource value: 0x7f06000a
            public const int common_google_play_services_enable_button = 2131099658;
            
            // aapt resource value: 0x7f060009
            public const int common_google_play_services_enable_text = 2131099657;
            
            // aapt resource value: 0x7f060008
            public const int common_google_play_services_enable_title = 2131099656;
            
            // aapt resource value: 0x7f060007
            public const int common_google_play_services_install_button = 2131099655;
            
            // aapt resource value: 0x7f060005
            public const int common_google_play_services_install_text_phone = 2131099653;
            
            // aapt resource value: 0x7f060006
            public const int common_google_play_services_install_text_tablet = 2131099654;
            
            // aapt resource value: 0x7f060004
            public const int common_google_play_services_install_title = 2131099652;
            
            // aapt resource value: 0x7f060013
            public const int common_google_play_services_invalid_account_text = 2131099667;
            
            // aapt resource value: 0x7f060012
            public const int common_google_play_services_invalid_account_title = 2131099666;
            
            // aapt resource value: 0x7f060011
            public const int common_google_play_services_network_error_text = 2131099665;
            
            // aapt resource value: 0x7f060010
            public const int common_google_play_services_network_error_title = 2131099664;
            
            // aapt resource value: 0x7f060003
            public const int common_google_play_services_notification_ticker = 2131099651;
            
            // aapt resource value: 0x7f06001c
            public const int common_google_play_services_restricted_profile_text = 2131099676;
            
            // aapt resource value: 0x7f06001b
            public const int common_google_play_services_restricted_profile_title = 2131099675;
            
            // aapt resource value: 0x7f06001a
            public const int common_google_play_services_sign_in_failed_text = 2131099674;
            
            // aapt resource value: 0x7f060019
            public const int common_google_play_services_sign_in_failed_title = 2131099673;
            
            // aapt resource value: 0x7f060002
            public const int common_google_play_services_unknown_issue = 2131099650;
            
            // aapt resource value: 0x7f060015
            public const int common_google_play_services_unsupported_text = 2131099669;
            
            // aapt resource value: 0x7f060014
            public const int common_google_play_services_unsupported_title = 2131099668;
            
            // aapt resource value: 0x7f060016
            public const int common_google_play_services_update_button = 2131099670;
            
            // aapt resource value: 0x7f06000c
            public const int common_google_play_services_update_text = 2131099660;
            
            // aapt resource value: 0x7f06000b
            public const int common_google_play_services_update_title = 2131099659;
            
            // aapt resource value: 0x7f06000f
            public const int common_google_play_services_updating_text = 2131099663;
            
            // aapt resource value: 0x7f06000e
            public const int common_google_play_services_updating_title = 2131099662;
            
            // aapt resource value: 0x7f06000d
            public const int common_google_play_services_wear_update_text = 2131099661;
            
            // aapt resource value: 0x7f060017
            public const int common_open_on_phone = 2131099671;
            
            // aapt resource value: 0x7f06001d
            public const int common_signin_button_text = 2131099677;
            
            // aapt resource value: 0x7f06001e
            public const int common_signin_button_text_long = 2131099678;
            
            // aapt resource value: 0x7f060049
            public const int hockeyapp_crash_dialog_app_name_fallback = 2131099721;
            
            // aapt resource value: 0x7f06004a
            public const int hockeyapp_crash_dialog_message = 2131099722;
            
            // aapt resource value: 0x7f06004b
            public const int hockeyapp_crash_dialog_negative_button = 2131099723;
            
            // aapt resource value: 0x7f06004c
            public const int hockeyapp_crash_dialog_neutral_button = 2131099724;
            
            // aapt resource value: 0x7f06004d
            public const int hockeyapp_crash_dialog_positive_button = 2131099725;
            
            // aapt resource value: 0x7f06004e
            public const int hockeyapp_crash_dialog_title = 2131099726;
            
            // aapt resource value: 0x7f06004f
            public const int hockeyapp_dialog_error_message = 2131099727;
            
            // aapt resource value: 0x7f060050
            public const int hockeyapp_dialog_error_title = 2131099728;
            
            // aapt resource value: 0x7f060051
            public const int hockeyapp_dialog_negative_button = 2131099729;
            
            // aapt resource value: 0x7f060052
            public const int hockeyapp_dialog_positive_button = 2131099730;
            
            // aapt resource value: 0x7f060053
            public const int hockeyapp_download_failed_dialog_message = 2131099731;
            
            // aapt resource value: 0x7f060054
            public const int hockeyapp_download_failed_dialog_negative_button = 2131099732;
            
            // aapt resource value: 0x7f060055
            public const int hockeyapp_download_failed_dialog_positive_button = 2131099733;
            
            // aapt resource value: 0x7f060056
            public const int hockeyapp_download_failed_dialog_title = 2131099734;
            
            // aapt resource value: 0x7f060057
            public const int hockeyapp_error_no_network_message = 2131099735;
            
            // aapt resource value: 0x7f060058
            public const int hockeyapp_expiry_info_text = 2131099736;
            
            // aapt resource value: 0x7f060059
            public const int hockeyapp_expiry_info_title = 2131099737;
            
            // aapt resource value: 0x7f06005a
            public const int hockeyapp_feedback_attach_file = 2131099738;
            
            // aapt resource value: 0x7f06005b
            public const int hockeyapp_feedback_attach_picture = 2131099739;
            
            // aapt resource value: 0x7f06005c
            public const int hockeyapp_feedback_attachment_button_text = 2131099740;
            
            // aapt resource value: 0x7f06005d
            public const int hockeyapp_feedback_attachment_error = 2131099741;
            
            // aapt resource value: 0x7f06005e
            public const int hockeyapp_feedback_attachment_loading = 2131099742;
            
            // aapt resource value: 0x7f06005f
            public const int hockeyapp_feedback_email_hint = 2131099743;
            
            // aapt resource value: 0x7f060060
            public const int hockeyapp_feedback_failed_text = 2131099744;
            
            // aapt resource value: 0x7f060061
            public const int hockeyapp_feedback_failed_title = 2131099745;
            
            // aapt resource value: 0x7f060062
            public const int hockeyapp_feedback_fetching_feedback_text = 2131099746;
            
            // aapt resource value: 0x7f060063
            public const int hockeyapp_feedback_generic_error = 2131099747;
            
            // aapt resource value: 0x7f060064
            public const int hockeyapp_feedback_last_updated_text = 2131099748;
            
            // aapt resource value: 0x7f060065
            public const int hockeyapp_feedback_max_attachments_allowed = 2131099749;
            
            // aapt resource value: 0x7f060066
            public const int hockeyapp_feedback_message_hint = 2131099750;
            
            // aapt resource value: 0x7f060067
            public const int hockeyapp_feedback_name_hint = 2131099751;
            
            // aapt resource value: 0x7f060068
            public const int hockeyapp_feedback_refresh_button_text = 2131099752;
            
            // aapt resource value: 0x7f060069
            public const int hockeyapp_feedback_response_button_text = 2131099753;
            
            // aapt resource value: 0x7f06006a
            public const int hockeyapp_feedback_select_file = 2131099754;
            
            // aapt resource value: 0x7f06006b
            public const int hockeyapp_feedback_select_picture = 2131099755;
            
            // aapt resource value: 0x7f06006c
            public const int hockeyapp_feedback_send_button_text = 2131099756;
            
            // aapt resource value: 0x7f06006d
            public const int hockeyapp_feedback_send_generic_error = 2131099757;
            
            // aapt resource value: 0x7f06006e
            public const int hockeyapp_feedback_send_network_error = 2131099758;
            
            // aapt resource value: 0x7f06006f
            public const int hockeyapp_feedback_sending_feedback_text = 2131099759;
            
            // aapt resource value: 0x7f060070
            public const int hockeyapp_feedback_subject_hint = 2131099760;
            
            // aapt resource value: 0x7f060071
            public const int hockeyapp_feedback_title = 2131099761;
            
            // aapt resource value: 0x7f060072
            public const int hockeyapp_feedback_validate_email_empty = 2131099762;
            
            // aapt resource value: 0x7f060073
            public const int hockeyapp_feedback_validate_email_error = 2131099763;
            
            // aapt resource value: 0x7f060074
            public const int hockeyapp_feedback_validate_name_error = 2131099764;
            
            // aapt resource value: 0x7f060075
            public const int hockeyapp_feedback_validate_subject_error = 2131099765;
            
            // aapt resource value: 0x7f060076
            public const int hockeyapp_feedback_validate_text_error = 2131099766;
            
            // aapt resource value: 0x7f060077
            public const int hockeyapp_login_email_hint = 2131099767;
            
            // aapt resource value: 0x7f060078
            public const int hockeyapp_login_headline_text = 2131099768;
            
            // aapt resource value: 0x7f060079
            public const int hockeyapp_login_headline_text_email_only = 2131099769;
            
            // aapt resource value: 0x7f06007a
            public const int hockeyapp_login_login_button_text = 2131099770;
            
            // aapt resource value: 0x7f06007b
            public const int hockeyapp_login_missing_credentials_toast = 2131099771;
            
            // aapt resource value: 0x7f06007c
            public const int hockeyapp_login_password_hint = 2131099772;
            
            // aapt resource value: 0x7f06007d
            public const int hockeyapp_paint_dialog_message = 2131099773;
            
            // aapt resource value: 0x7f06007e
            public const int hockeyapp_paint_dialog_negative_button = 2131099774;
            
            // aapt resource value: 0x7f06007f
            public const int hockeyapp_paint_dialog_neutral_button = 2131099775;
            
            // aapt resource value: 0x7f060080
            public const int hockeyapp_paint_dialog_positive_button = 2131099776;
            
            // aapt resource value: 0x7f060081
            public const int hockeyapp_paint_indicator_toast = 2131099777;
            
            // aapt resource value: 0x7f060082
            public const int hockeyapp_paint_menu_clear = 2131099778;
            
            // aapt resource value: 0x7f060083
            public const int hockeyapp_paint_menu_save = 2131099779;
            
            // aapt resource value: 0x7f060084
            public const int hockeyapp_paint_menu_undo = 2131099780;
            
            // aapt resource value: 0x7f060085
            public const int hockeyapp_permission_dialog_negative_button = 2131099781;
            
            // aapt resource value: 0x7f060086
            public const int hockeyapp_permission_dialog_positive_button = 2131099782;
            
            // aapt resource value: 0x7f060087
            public const int hockeyapp_permission_update_message = 2131099783;
            
            // aapt resource value: 0x7f060088
            public const int hockeyapp_permission_update_title = 2131099784;
            
            // aapt resource value: 0x7f060089
            public const int hockeyapp_update_button = 2131099785;
            
            // aapt resource value: 0x7f06008a
            public const int hockeyapp_update_dialog_message = 2131099786;
            
            // aapt resource value: 0x7f06008b
            public const int hockeyapp_update_dialog_negative_button = 2131099787;
            
            // aapt resource value: 0x7f06008c
            public const int hockeyapp_update_dialog_positive_button = 2131099788;
            
            // aapt resource value: 0x7f06008d
            public const int hockeyapp_update_dialog_title = 2131099789;
            
            // aapt resource value: 0x7f06008e
            public const int hockeyapp_update_mandatory_toast = 2131099790;
            
            // aapt resource value: 0x7f06008f
            public const int hockeyapp_update_version_details_label = 2131099791;
            
            // aapt resource value: 0x7f060048
            public const int library_name = 2131099720;
            
            // aapt resource value: 0x7f06001f
            public const int mr_button_content_description = 2131099679;
            
            // aapt resource value: 0x7f060020
            public const int mr_chooser_searching = 2131099680;
            
            // aapt resource value: 0x7f060021
            public const int mr_chooser_title = 2131099681;
            
            // aapt resource value: 0x7f060022
            public const int mr_controller_casting_screen = 2131099682;
            
            // aapt resource value: 0x7f060023
            public const int mr_controller_close_description = 2131099683;
            
            // aapt resource value: 0x7f060024
            public const int mr_controller_collapse_group = 2131099684;
            
            // aapt resource value: 0x7f060025
            public const int mr_controller_disconnect = 2131099685;
            
            // aapt resource value: 0x7f060026
            public const int mr_controller_expand_group = 2131099686;
            
            // aapt resource value: 0x7f060027
            public const int mr_controller_no_info_available = 2131099687;
            
            // aapt resource value: 0x7f060028
            public const int mr_controller_no_media_selected = 2131099688;
            
            // aapt resource value: 0x7f060029
            public const int mr_controller_pause = 2131099689;
            
            // aapt resource value: 0x7f06002a
            public const int mr_controller_play = 2131099690;
            
            // aapt resource value: 0x7f06002b
            public const int mr_controller_stop = 2131099691;
            
            // aapt resource value: 0x7f06002c
            public const int mr_system_route_name = 2131099692;
            
            // aapt resource value: 0x7f06002d
            public const int mr_user_route_category_name = 2131099693;
            
            // aapt resource value: 0x7f060041
            public const int status_bar_notification_info_overflow = 2131099713;
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
    }
}
