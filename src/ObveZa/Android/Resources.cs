namespace ObveZa.Android
{
	/// <summary>
	/// Dummy Android R class.
	/// </summary>
	public static class Resources
	{
		/// <summary>
		/// Dummy Android R class.
		/// </summary>
		public enum drawable
		{
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			alert_dark_frame = 17301504,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			alert_light_frame = 17301505,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			arrow_down_float = 17301506,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			arrow_up_float = 17301507,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			bottom_bar = 17301658,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			btn_default = 17301508,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			btn_default_small = 17301509,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			btn_dialog = 17301527,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			btn_dropdown = 17301510,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			btn_minus = 17301511,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			btn_plus = 17301512,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			btn_radio = 17301513,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			btn_star = 17301514,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			btn_star_big_off = 17301515,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			btn_star_big_on = 17301516,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			button_onoff_indicator_off = 17301518,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			button_onoff_indicator_on = 17301517,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			checkbox_off_background = 17301519,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			checkbox_on_background = 17301520,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			dark_header = 17301669,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			dialog_frame = 17301521,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			dialog_holo_dark_frame = 17301682,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			dialog_holo_light_frame = 17301683,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			divider_horizontal_bright = 17301522,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			divider_horizontal_dark = 17301524,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			divider_horizontal_dim_dark = 17301525,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			divider_horizontal_textfield = 17301523,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			edit_text = 17301526,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			editbox_background = 17301528,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			editbox_background_normal = 17301529,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			editbox_dropdown_dark_frame = 17301530,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			editbox_dropdown_light_frame = 17301531,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			gallery_thumb = 17301532,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_btn_speak_now = 17301668,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_delete = 17301533,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_dialog_alert = 17301543,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_dialog_dialer = 17301544,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_dialog_email = 17301545,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_dialog_info = 17301659,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_dialog_map = 17301546,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_input_add = 17301547,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_input_delete = 17301548,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_input_get = 17301549,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_lock_idle_alarm = 17301550,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_lock_idle_charging = 17301534,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_lock_idle_lock = 17301535,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_lock_idle_low_battery = 17301536,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_lock_lock = 17301551,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_lock_power_off = 17301552,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_lock_silent_mode = 17301553,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_lock_silent_mode_off = 17301554,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_media_ff = 17301537,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_media_next = 17301538,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_media_pause = 17301539,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_media_play = 17301540,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_media_previous = 17301541,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_media_rew = 17301542,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_add = 17301555,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_agenda = 17301556,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_always_landscape_portrait = 17301557,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_call = 17301558,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_camera = 17301559,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_close_clear_cancel = 17301560,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_compass = 17301561,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_crop = 17301562,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_day = 17301563,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_delete = 17301564,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_directions = 17301565,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_edit = 17301566,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_gallery = 17301567,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_help = 17301568,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_info_details = 17301569,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_manage = 17301570,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_mapmode = 17301571,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_month = 17301572,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_more = 17301573,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_my_calendar = 17301574,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_mylocation = 17301575,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_myplaces = 17301576,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_preferences = 17301577,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_recent_history = 17301578,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_report_image = 17301579,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_revert = 17301580,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_rotate = 17301581,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_save = 17301582,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_search = 17301583,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_send = 17301584,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_set_as = 17301585,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_share = 17301586,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_slideshow = 17301587,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_sort_alphabetically = 17301660,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_sort_by_size = 17301661,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_today = 17301588,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_upload = 17301589,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_upload_you_tube = 17301590,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_view = 17301591,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_week = 17301592,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_menu_zoom = 17301593,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_notification_clear_all = 17301594,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_notification_overlay = 17301595,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_partial_secure = 17301596,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_popup_disk_full = 17301597,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_popup_reminder = 17301598,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_popup_sync = 17301599,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_search_category_default = 17301600,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			ic_secure = 17301601,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			list_selector_background = 17301602,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			menu_frame = 17301603,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			menu_full_frame = 17301604,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			menuitem_background = 17301605,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			picture_frame = 17301606,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			presence_audio_away = 17301679,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			presence_audio_busy = 17301680,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			presence_audio_online = 17301681,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			presence_away = 17301607,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			presence_busy = 17301608,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			presence_invisible = 17301609,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			presence_offline = 17301610,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			presence_online = 17301611,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			presence_video_away = 17301676,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			presence_video_busy = 17301677,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			presence_video_online = 17301678,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			progress_horizontal = 17301612,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			progress_indeterminate_horizontal = 17301613,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			radiobutton_off_background = 17301614,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			radiobutton_on_background = 17301615,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			screen_background_dark = 17301656,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			screen_background_dark_transparent = 17301673,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			screen_background_light = 17301657,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			screen_background_light_transparent = 17301674,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			spinner_background = 17301616,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			spinner_dropdown_background = 17301617,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			star_big_off = 17301619,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			star_big_on = 17301618,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			star_off = 17301621,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			star_on = 17301620,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_notify_call_mute = 17301622,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_notify_chat = 17301623,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_notify_error = 17301624,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_notify_missed_call = 17301631,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_notify_more = 17301625,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_notify_sdcard = 17301626,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_notify_sdcard_prepare = 17301675,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_notify_sdcard_usb = 17301627,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_notify_sync = 17301628,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_notify_sync_noanim = 17301629,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_notify_voicemail = 17301630,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_sys_data_bluetooth = 17301632,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_sys_download = 17301633,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_sys_download_done = 17301634,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_sys_headset = 17301635,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_sys_phone_call = 17301636,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_sys_phone_call_forward = 17301637,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_sys_phone_call_on_hold = 17301638,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_sys_speakerphone = 17301639,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_sys_upload = 17301640,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_sys_upload_done = 17301641,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_sys_vp_phone_call = 17301671,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_sys_vp_phone_call_on_hold = 17301672,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			stat_sys_warning = 17301642,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			status_bar_item_app_background = 17301643,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			status_bar_item_background = 17301644,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			sym_action_call = 17301645,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			sym_action_chat = 17301646,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			sym_action_email = 17301647,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			sym_call_incoming = 17301648,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			sym_call_missed = 17301649,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			sym_call_outgoing = 17301650,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			sym_contact_card = 17301652,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			sym_def_app_icon = 17301651,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			title_bar = 17301653,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			title_bar_tall = 17301670,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			toast_frame = 17301654,
			/// <summary>
			/// Dummy Android R class.
			/// </summary>
			zoom_plate = 17301655,
		}
	}
}
