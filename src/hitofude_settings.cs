/*
 * Holds Inspector-tuned values for the puzzle game (level and dan limits, share and review text,
 * timers, pixel sizes, colours, ripple sizes, click thresholds) and turns the screen's aspect
 * ratio into one of three layout classes. get_screen_type measures the screen once and caches the
 * class in screen_type, which starts as initalizing. Start calls it, and every layout getter calls
 * it again, so a getter used before Start still triggers the measurement. The width, vertical
 * offset, bottom panel offset and object_reposition getters then choose pixel values by that
 * class. The dan helpers index dan_list and the two range arrays by dan number.
 */
using UnityEngine;
using System;

public class hitofude_settings : MonoBehaviour {
	
	public bool clear_now = false;
	public bool is_test = false;
	
	public int max_level;
	public int max_dan;
	public int dan_unlock_level;
	
	public string tweet_comment_iOS;
	public string tweet_url_iOS;
	public string tweet_comment_android;
	public string tweet_url_android;
	public string review_url_iOS;
	public string review_url_andorid;
	
	public string dan_unlock_url = "http://puzzle-maker.example/hitofude2/re.txt";
	public string osusume_url = "http://puzzle-maker.example/index.html";
	
	public int dan_stage_remaining_time_in_seconds = 300;

	/// <summary>
	/// Cooldown between hints in seconds, added to the stored hint timestamp by
	/// save_data_controller.remaining_time_hint; 7200 is two hours.
	/// </summary>
	public int hint_interval_in_seconds = 7200;
	/// <summary>
	/// Added to the stored answer timestamp by save_data_controller.remaining_time_answer to get
	/// the answer cooldown.
	/// </summary>
	public int answer_interval_in_seconds = 86400; // 1day

	/// <summary>
	/// Hidden from the Inspector, so this value cannot be edited there.
	/// </summary>
	[HideInInspector]
	public int max_dan_stage = 5;

	[HideInInspector]
	public int max_button_level_shown = 35;
	
	public int interstitial_interval;
	public bool show_interstitial_automatically;
	public bool clear_data;
	public bool is_load_test;
	public bool is_pinch_test;
	
	public bool is_line_collider_available;
	public bool reposition_aftar_pinch;
	public bool fit_hitofude_shape;
	public bool fix_scale_lines_and_points;
	public bool move_on_border;
	public float border_ratio;
	public float move_speed_pixel_in_second;
	
	
	public int hitofude_width_iphone5 = 500;
	public int hitofude_width_iphone4 = 450;
	public int hitofude_width_ipad = 350;
	public int hitofude_width_android_9_16 = 400;
	
	public bool move_by_drag;
	[HideInInspector]
	public int drag_margine_iphone5 = 60;
	
	public int hitofude_offset_y_iphone4 = 25;
	public int hitofude_offset_y_ipad = 50;
	public int hitofude_offset_y_android_9_16 = -10;
	
	public bool make_line_gray_when_quest;
	public bool blink_arrow_when_wrong_direction;
	
	public int blink_arrow_times;
	public float blink_arrow_interval;
	public bool blink_label_when_wrong_turn;
	
	public int blink_label_times;
	public float blink_label_interval;
	
	
	public bool ripple_current_point;
	public float ripple_current_point_max_diameter_ratio;
	public float ripple_current_point_end_time;
	
	public float button_select_level_click_detection_limit_time;
	public bool apply_click_detection_limit_time_to_all_buttons;
	public float button_select_level_click_detection_limit_pixel;
	
	public float button_applipromotion_click_detection_delay_time;
	

	// for dan mode
	public string[] dan_list;
	/// <summary>
	/// These two arrays, like dan_list above, are indexed by dan number and give the inclusive
	/// level range that dan_to_level draws from; all three need an entry for every dan number
	/// passed in.
	/// </summary>
	public int[] dan_range_max;
	public int[] dan_range_min;
	
	
	/// <summary>
	/// sizes_in_pixels
	/// </summary>
	public int line_width;
	public int line_collider_width;
	public int line_number_pixel;
	public int point_diameter;
	public int point_collider_diameter;
	public int arrow_height;
	public int arrow_width;
	
	public float max_touch_scale;
	
	
	
	/// <summary>
	/// colors_in_hex
	/// </summary>
	
	public Color base_color;
	public Color white;
	public Color red;
	public Color blue;
	public Color button_unavailable;
	public Color button_unavailable_label;
	public Color point_unavailable;
	
	
	/// <summary>
	/// ripples...
	/// </summary>
	public int button_mode_ripple_diameter;
	public int button_level_ripple_diameter;
	public int button_home_ripple_diameter;
	public int button_window_ripple_diameter;
	public int button_next_ripple_diameter;

	public float button_pressed_animation_wait_time;
	
	
	/// <summary>
	/// Layout classes chosen by aspect ratio; initalizing is the unset value that makes
	/// get_screen_type measure the screen.
	/// </summary>
	public enum screen_type_enum{
		initalizing,
		iphone_5_9_16,
		iphone_4_2_3,
		ipad_3_4,
	}
	public screen_type_enum screen_type;
	
	void Start () {
		screen_type = get_screen_type();
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// Random.Range with int arguments excludes its upper bound, hence the + 1: with min 10 and max
	/// 14 the result is any level from 10 to 14. An index outside the arrays throws.
	/// </summary>
	public int dan_to_level(int input_dan){
		return UnityEngine.Random.Range( dan_range_min[input_dan] , dan_range_max[input_dan] + 1);
	}
	
	public string int_to_dan(int input_dan){
		return dan_list[input_dan];
	}
	
	/// <summary>
	/// Only the upper bound is checked: with max_dan 5, any input of 5 or less returns true.
	/// </summary>
	public bool is_dan_available(int input_dan){
		bool is_dan_available = false;
		if(input_dan <= max_dan){
			is_dan_available = true;
		}
		return is_dan_available;
	}
	
	/// <summary>
	/// Measures only while the cached value is initalizing; later calls return the cache, so a
	/// screen size change after the first call is not picked up.
	/// </summary>
	public screen_type_enum get_screen_type(){
		
		screen_type_enum screen_type = this.screen_type;
		
		if(screen_type == screen_type_enum.initalizing){
			// Height over width, made a float by the 1f factor so integer division does not
			// truncate it. Portrait 1136x640 gives 1.775, above 1.6, so iphone_5_9_16; 960x640
			// gives 1.5, so iphone_4_2_3; 1024x768 gives about 1.33 and keeps the ipad_3_4
			// default, as does any landscape screen below 1.
			float aspect = Screen.height * 1f / Screen.width;
			print("width: " + Screen.width);
			print("height: " + Screen.height);
			print("aspect: " + aspect);
			screen_type = screen_type_enum.ipad_3_4;
			if(aspect > 1.6f){
				screen_type = screen_type_enum.iphone_5_9_16;
			}else if(aspect > 1.4f){
				screen_type = screen_type_enum.iphone_4_2_3;
			}
		}
		
		this.screen_type = screen_type;
		return screen_type;
	}
	
	/// <summary>
	/// Looks up the puzzle area's pixel width for the current layout class, starting from the iPad
	/// value as the fallback.
	/// </summary>
	public int get_hitofude_width(){
		int hitofude_width = hitofude_width_ipad;
		screen_type_enum screen_type = get_screen_type();
		if(screen_type == screen_type_enum.iphone_5_9_16){
			hitofude_width = hitofude_width_iphone5;
			hitofude_width = hitofude_width_android_9_16;
		}
		else if(screen_type == screen_type_enum.iphone_4_2_3){
			hitofude_width = hitofude_width_iphone4;
		}
		else if(screen_type == screen_type_enum.ipad_3_4){
			hitofude_width = hitofude_width_ipad;
		}
		return hitofude_width;
	}
	
	/// <summary>
	/// Vertical shift of the puzzle area by layout class; the 0 start value is never returned,
	/// because get_screen_type always resolves to one of the three classes.
	/// </summary>
	public int get_hitofude_offset_y(){
		int hitofude_offset_y = 0;
		screen_type_enum screen_type = get_screen_type();
		if(screen_type == screen_type_enum.iphone_5_9_16){
			hitofude_offset_y = hitofude_offset_y_android_9_16;
		}
		else if(screen_type == screen_type_enum.ipad_3_4){
			hitofude_offset_y = hitofude_offset_y_ipad;
		}
		else if(screen_type == screen_type_enum.iphone_4_2_3){
			hitofude_offset_y = hitofude_offset_y_iphone4;
		}
		return hitofude_offset_y;
	}
	
	/// <summary>
	/// Fixed bottom offset for the level panel per layout class; -220 is only a start value, since
	/// every class overrides it.
	/// </summary>
	public float get_panel_level_offset_y_bottom(){
		float offset_y_bottom = -220;
		screen_type_enum screen_type = get_screen_type();
		if(screen_type == screen_type_enum.iphone_5_9_16){
			offset_y_bottom = -260;
		}
		else if(screen_type == screen_type_enum.iphone_4_2_3){
			offset_y_bottom = -172;
		}
		else if(screen_type == screen_type_enum.ipad_3_4){
			offset_y_bottom = -120;
		}
		
		return offset_y_bottom;
	}
	
	/// <summary>
	/// Returns a pixel shift for a UI element type from ngui_screen_adjust. Each branch sets a
	/// default and then overrides it for particular layout classes; types not listed return (0, 0).
	/// For example, result_stars on an ipad_3_4 screen gives (0, 160).
	/// </summary>
	public Vector2 object_reposition(ngui_screen_adjust.object_type input_object){
		
		Vector2 reposition_amount = new Vector2(0,0);
		
		if(input_object == ngui_screen_adjust.object_type.result_button){
			
			reposition_amount = new Vector2(0, -210);
			// get_screen_type returns the cached class, so repeated calls in these chains all see
			// the same value.
			if(get_screen_type() == screen_type_enum.ipad_3_4){
				reposition_amount = new Vector2(0, -160);
			}
			
		}else if(input_object == ngui_screen_adjust.object_type.normal_mode){
			
			reposition_amount = new Vector2(-128,0);
			if(get_screen_type() == screen_type_enum.iphone_5_9_16){
				reposition_amount = new Vector2(0, 50);
				reposition_amount = new Vector2(0, 60);
			}
			
		}else if(input_object == ngui_screen_adjust.object_type.dan_mode){
			
			reposition_amount = new Vector2(128,0);
			if(get_screen_type() == screen_type_enum.iphone_5_9_16){
				reposition_amount = new Vector2(0, -160);
				reposition_amount = new Vector2(0, -130);
			}
			
		}else if(input_object == ngui_screen_adjust.object_type.large_label_level){
			
			reposition_amount = new Vector2(0, 430);
			
		}else if(input_object == ngui_screen_adjust.object_type.small_label_level){
			
			reposition_amount = new Vector2(-140, 360);
			
		}else if(input_object == ngui_screen_adjust.object_type.large_label_dan){
			
			reposition_amount = new Vector2(0, 430);
			if(get_screen_type() == screen_type_enum.ipad_3_4){
				reposition_amount = new Vector2(-140, 375);
			}
			
		}else if(input_object == ngui_screen_adjust.object_type.small_label_dan){
			
			reposition_amount = new Vector2(-140, 360);
			if(get_screen_type() == screen_type_enum.ipad_3_4){
				reposition_amount = new Vector2(140, 400);
			}
			
		}else if(input_object == ngui_screen_adjust.object_type.turn_label_level){
			
			reposition_amount = new Vector2(140, 360);
			
		}else if(input_object == ngui_screen_adjust.object_type.turn_label_dan){
			
			reposition_amount = new Vector2(140, 360);
			if(get_screen_type() == screen_type_enum.ipad_3_4){
				reposition_amount = new Vector2(140, 360);
			}
			
		}else if(input_object == ngui_screen_adjust.object_type.result_stars){
			
			reposition_amount = new Vector2(0, 70);
			if(get_screen_type() == screen_type_enum.iphone_4_2_3){
				reposition_amount = new Vector2(0, 80);
			}else if(get_screen_type() == screen_type_enum.ipad_3_4){
				reposition_amount = new Vector2(0, 160);
			}
			
		}else if(input_object == ngui_screen_adjust.object_type.applimotion ){
			
			reposition_amount = new Vector2(0, 200);
			if(get_screen_type() == screen_type_enum.iphone_4_2_3){
				reposition_amount = new Vector2(0, 260);
			}else if(get_screen_type() == screen_type_enum.ipad_3_4){
				reposition_amount = new Vector2(0, 280);
			}
			
		}else if(input_object == ngui_screen_adjust.object_type.hitofude_touch_panel ){
			
			reposition_amount = new Vector2(0, 30);
			if(get_screen_type() == screen_type_enum.iphone_4_2_3){
				reposition_amount = new Vector2(0, 50);
			}else if(get_screen_type() == screen_type_enum.ipad_3_4){
				reposition_amount = new Vector2(0, 50);
			}
			
		}
		
		return reposition_amount;
	}
	
 }
