/*
 * Tuning values set in the inspector, plus helpers that turn the screen shape into layout values.
 * The screen type is classified once from the aspect ratio and cached in screen_type. The width,
 * offset, panel and reposition helpers read it through get_screen_type and pick per-type numbers.
 * The class also maps dan indices to level ranges and names, decides the display language, and
 * lets an inspector toggle force a stage clear.
 */
using UnityEngine;
using System.Collections.Generic;
using ESCAPE.DATA;
using ESCAPE.SYSTEM;

namespace ESCAPE.SYSTEM
{
    public class Settings : MonoBehaviour
    {
        public enum System_language {
            system, jp, en
        }

        /// <summary>
        /// initalizing marks a screen not yet classified; get_screen_type replaces it with one of
        /// the three shapes.
        /// </summary>
        public enum screen_type_enum {
            initalizing, iphone_5_9_16, iphone_4_2_3, ipad_3_4
        }

        public System_language system_language;

        /// <summary>
        /// Makes Loader read stages from the test resource folder instead of the normal one.
        /// </summary>
        public bool is_load_test = false;

        /// <summary>
        /// Inspector toggle polled in Update: when set, the current stage is cleared once and the
        /// flag is reset.
        /// </summary>
        public bool clear_now;

        public bool is_test = false;

        /// <summary>
        /// Read by Save_data at start to delete all PlayerPrefs before the starting keys are
        /// seeded.
        /// </summary>
        public bool clear_data = false;

        /// <summary>
        /// Number of levels Save_data uses for the progress percentage, each worth up to 3 stars.
        /// </summary>
        public int max_level;

        public int max_dan;

        [HideInInspector]
        public int max_dan_stage = 5;

        /// <summary>
        /// Save_data treats dan mode as ready once this level has any stored state.
        /// </summary>
        public int dan_unlock_level;

        [HideInInspector]
        public int max_button_level_shown = 35;

        public string tweet_comment_iOS;
        public string tweet_url_iOS;
        public string tweet_comment_android;
        public string tweet_url_android;
        public string review_url_iOS;
        public string review_url_andorid;

        public int interstitial_interval;

        [HideInInspector]
        public bool disable_interstitial = false;

        public bool is_pinch_test = false;

        public bool is_line_collider_available;

        public bool reposition_aftar_pinch;

        public bool fit_hitofude_shape = false;

        public bool fix_scale_lines_and_points = false;

        public bool move_on_border = false;

        public float border_ratio;

        public float move_speed_pixel_in_second;

        //ドラック中に移動するか否か
        public bool move_by_drag;

        //マンネリ化解消 線を灰色にしたところから始まる
        public bool make_line_gray_when_quest = false;

        //かいせつムードを発生させる ～矢印の点滅 12/19
        public bool blink_arrow_when_wrong_direction = false;
        public int blink_arrow_times;
        public float blink_arrow_interval;

        public bool blink_label_when_wrong_turn = false;
        public int blink_label_times;
        public float blink_label_interval;

        public bool ripple_current_point;
        public float ripple_current_point_max_diameter_ratio;
        public float ripple_current_point_end_time;

        public float game_over_wait_time = 3f;
        public float dan_clear_wait_time = 1f;

        //12/9～
        public float button_select_level_click_detection_limit_time;
        public bool apply_click_detection_limit_time_to_all_buttons = false;
        public float button_select_level_click_detection_limit_pixel;
        public float button_applipromotion_click_detection_delay_time;

        public string osusume_url_iOS = "http://apps.example/index.html";
        public string osusume_url_android = "http://apps.example/index.html";

        public string dan_unlock_url = "http://apps.example/hitofude2/re.txt";

        public int dan_stage_remaining_time_in_seconds = 300;//ex 180 = 3*60

        /// <summary>
        /// Cooldowns in seconds read by Save_data: 2*60*60 = 7200 for hints and 24*60*60 = 86400
        /// for answers.
        /// </summary>
        public int hint_interval_in_seconds = 2 * 60 * 60;//ex 180 = 3*60
        public int answer_interval_in_seconds = 24 * 60 * 60;//ex 180 = 3*60

        /// <summary>
        /// Parallel arrays indexed by dan number: dan_list gives the name, and the min and max
        /// arrays give the inclusive level range that dan_to_level picks from.
        /// </summary>
        public string[] dan_list;
        public int[] dan_range_max;
        public int[] dan_range_min;

        public int line_width;
        public int line_collider_width;
        public int line_number_pixel;
        public int point_diameter;
        public int point_collider_diameter;
        public int arrow_height;
        public int arrow_width;

        public List<Color> block_color;
        public Color base_color;
        public Color white;
        public Color red;
        public Color blue;
        public Color button_unavailable;
        public Color button_unavailable_label;
        public Color point_unavailable;
        /// <summary>
        /// Board widths chosen by get_hitofude_width per screen type.
        /// </summary>
        public int hitofude_width_iphone5 = 500;
        public int hitofude_width_iphone4 = 450;
        public int hitofude_width_ipad = 350;
        //spaceじゃだめそう
        //隙間ないからだめだね、工夫が必要
        public int hitofude_width_android_9_16 = 400;

        [HideInInspector]
        public int drag_margine_iphone5 = 60;
        /// <summary>
        /// Vertical offsets chosen by get_hitofude_offset_y; the tall 9:16 type uses the android
        /// value.
        /// </summary>
        public int hitofude_offset_y_iphone4 = 25;
        public int hitofude_offset_y_ipad = 50;
        public int hitofude_offset_y_android_9_16 = -10;

        public int button_mode_ripple_diameter;
        public int button_level_ripple_diameter;
        public int button_home_ripple_diameter;
        public int button_window_ripple_diameter;
        public int button_next_ripple_diameter;

        public float max_touch_scale;

        public float button_pressed_animation_wait_time;

        //iPhone5:　1136 / 640
        //iPhone4:　 960 / 640
        //画面サイズとポリシー、そこに並ぶパーツ

        public screen_type_enum screen_type;

        public bool is_japanese() {
            //true 日本語
            bool ret = (Application.systemLanguage == SystemLanguage.Japanese);
            // The result starts from the device language. jp or en in system_language overrides
            // it, while system keeps the device result.
            switch (system_language) {
                case (System_language.jp):
                    ret = true;
                    break;
                case (System_language.en):
                    ret = false;
                    break;
            }
            return ret;
        }

        // Use this for initialization
        void Start() {
            // Classifies and caches the screen type at start, so later lookups skip the aspect
            // calculation.
            screen_type = get_screen_type();
        }

        // Update is called once per frame
        void Update() {
            if (clear_now) {
                // This goes through Main.main_static, so it relies on Main.Start having run first.
                Main.main_static.game_state_manager.game_clear();
                clear_now = false;
            }
        }
        //    PlayerPrefs; 永続データ

        public int dan_to_level(int input_dan) {
            // Random.Range with ints excludes its upper bound, hence the +1. A range of 5 to 8
            // returns 5, 6, 7 or 8.
            return UnityEngine.Random.Range(dan_range_min[input_dan], dan_range_max[input_dan] + 1);
        }

        public string int_to_dan(int input_dan) {
            return dan_list[input_dan];
        }

        public bool is_dan_available(int input_dan) {
            bool ret = false;
            // The comparison is inclusive, so input_dan equal to max_dan returns true.
            if (input_dan <= max_dan) {
                ret = true;
            }
            return ret;
        }

        public screen_type_enum get_screen_type() {

            screen_type_enum input_screen_type = screen_type;
            // Classification runs only while the type is still initalizing. Once set, the stored
            // type is returned unchanged even if the screen changes.
            if (input_screen_type == screen_type_enum.initalizing) {
                //iPhone 5,5s,5c:
                //アスペクト 16:9
                //解像度 640×1136

                //iPhone 4s:
                //アスペクト 3:2
                //解像度 640×960

                //iPad 3,4,5:
                //アスペクト 4:3
                //解像度 768×1024

                float aspect = (1f * Screen.height)/(1f * Screen.width);
                print ("width: " + Screen.width);
                print ("height: " + Screen.height);
                print ("aspect: " + aspect);
                input_screen_type = screen_type_enum.ipad_3_4;

                // Aspect is height over width. 1136/640 = 1.775 is above 1.6 and gives the tall
                // type. 960/640 = 1.5 falls in the 1.4-1.6 band. 1024/768 = 1.33, or any landscape
                // ratio, is below 1.4 and gives ipad_3_4.
                if (aspect > 1.6f) {
                    input_screen_type = screen_type_enum.iphone_5_9_16; 
                } else if (aspect > 1.4f) {
                    input_screen_type = screen_type_enum.iphone_4_2_3;
                } else {
                    input_screen_type = screen_type_enum.ipad_3_4;
                }
            }
            screen_type = input_screen_type;
            return input_screen_type;
        }
        //画面の大きさによって変わるもの
        public int get_hitofude_width() { 
            int hitofude_width = hitofude_width_ipad;
            screen_type_enum screen_mode = get_screen_type ();
            // The second assignment wins, so the tall type returns hitofude_width_android_9_16.
            if (screen_mode == screen_type_enum.iphone_5_9_16) {
                hitofude_width = hitofude_width_iphone5;
                hitofude_width = hitofude_width_android_9_16;
            } else if (screen_mode == screen_type_enum.iphone_4_2_3) {
                hitofude_width = hitofude_width_iphone4;
            } else if (screen_mode == screen_type_enum.ipad_3_4) {
                hitofude_width = hitofude_width_ipad;
            } 
            return hitofude_width;
        }
        public int get_hitofude_offset_y() {
            // Each of the three types picks its own offset; 0 remains only if no type matches.
            int hitofude_offset_y = 0;
            screen_type_enum screen_mode = get_screen_type();
            if (screen_mode == screen_type_enum.iphone_5_9_16) {
                hitofude_offset_y = hitofude_offset_y_android_9_16;
            } else if (screen_mode == screen_type_enum.ipad_3_4) {
                hitofude_offset_y = hitofude_offset_y_ipad;
            } else if (screen_mode == screen_type_enum.iphone_4_2_3) {
                hitofude_offset_y = hitofude_offset_y_iphone4;
            }
            return hitofude_offset_y;
        }

        public float get_panel_level_offset_y_bottom() {
            // Bottoms are -260 for the tall type, -172 for 3:2 and -120 for ipad, starting from
            // -220 if no type matches.
            float bottom = -220f;
            screen_type_enum screen_mode = get_screen_type ();
            if (screen_mode == screen_type_enum.iphone_5_9_16) {
                bottom = -220f - 40;
            } else if (screen_mode == screen_type_enum.iphone_4_2_3) {
                bottom = -172f;
                bottom = -172f;
            } else if (screen_mode == screen_type_enum.ipad_3_4) {
                bottom = -220f + 100;
            }
            return bottom;
        }

        //ScreenAdjustGameObjectで使う
        public Vector2 object_reposition(ngui_screen_adjust.object_type input_object) {
            // Each case sets a default position, then overrides it for specific screen types.
            // Where two assignments follow each other, the later one stands: normal_mode on the
            // tall type gives (0, 60), and dan_mode gives (0, -130). Objects not listed return (0,
            // 0).
            Vector2 output_position = new Vector2(0f, 0f);
            switch (input_object) {
                case (ngui_screen_adjust.object_type.result_button):
                    output_position = new Vector2(0f, -210f);
                    // The result buttons sit higher, at -160 instead of -210, on the 4:3 shape.
                    if (get_screen_type() == screen_type_enum.ipad_3_4) {
                        output_position = new Vector2(0f, -160f);
                    }
                    break;
                case (ngui_screen_adjust.object_type.normal_mode):
                    output_position = new Vector2(-128f, 0f);
                    if (get_screen_type() == screen_type_enum.iphone_5_9_16) {
                        output_position = new Vector2(0f, 50f);
                        output_position = new Vector2(0f, 60f);
                    }
                    break;
                case (ngui_screen_adjust.object_type.dan_mode):
                    output_position = new Vector2(128f, 0f);
                    if (get_screen_type() == screen_type_enum.iphone_5_9_16) {
                        output_position = new Vector2(0f, -160f);
                        output_position = new Vector2(0f, -130f);
                    }
                    break;
                case (ngui_screen_adjust.object_type.large_label_level):
                    output_position = new Vector2(0f, 430f);
                    break;
                case (ngui_screen_adjust.object_type.small_label_level):
                    output_position = new Vector2(-140f, 360f);
                    break;
                case (ngui_screen_adjust.object_type.large_label_dan):
                    output_position = new Vector2(0f, 430f); 
                    if (get_screen_type() == screen_type_enum.ipad_3_4) {
                        output_position = new Vector2(-140f, 375f);
                    }
                    break;
                case (ngui_screen_adjust.object_type.small_label_dan):
                    output_position = new Vector2(-140f, 360f);
                    if (get_screen_type() == screen_type_enum.ipad_3_4) {
                        output_position = new Vector2(140f, 400f);
                    }
                    break;
                case (ngui_screen_adjust.object_type.turn_label_level):
                    output_position = new Vector2(140f, 360f);
                    break;
                case (ngui_screen_adjust.object_type.turn_label_dan):
                    output_position = new Vector2(140f, 360f);
                    if (get_screen_type() == screen_type_enum.ipad_3_4) {
                        output_position = new Vector2(140f, 360f);
                    }
                    break;
                case (ngui_screen_adjust.object_type.result_stars):
                    output_position = new Vector2(0f, 70f);
                    // get_screen_type is called for each comparison but returns the cached type,
                    // so both branches see the same value.
                    if (get_screen_type() == screen_type_enum.iphone_4_2_3) {
                        output_position = new Vector2(0f, 80f);
                    } else if (get_screen_type() == screen_type_enum.ipad_3_4) {
                        output_position = new Vector2(0f, 160f);
                    }
                    break;
                case (ngui_screen_adjust.object_type.applimotion):
                    output_position = new Vector2(0f, 200f);
                    if (get_screen_type() == screen_type_enum.iphone_4_2_3) {
                        output_position = new Vector2(0f, 260f);
                    } else if (get_screen_type() == screen_type_enum.ipad_3_4) {
                        output_position = new Vector2(0f, 280f);
                    }
                    break;
                case (ngui_screen_adjust.object_type.hitofude_touch_panel):
                    output_position = new Vector2(0f, 30f);
                    if (get_screen_type() == screen_type_enum.iphone_4_2_3) {
                        output_position = new Vector2(0f, 50f);
                    } else if (get_screen_type() == screen_type_enum.ipad_3_4) {
                        output_position = new Vector2(0f, 50f);
                    }
                    break;
            }
            return output_position;
        }
    }
}
