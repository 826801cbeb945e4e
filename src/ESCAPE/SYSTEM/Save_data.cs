/*
 * Keeps player progress in PlayerPrefs: star states per level and per dan as integers under
 * "level_N" and "dan_N", hint and answer cooldown timestamps, and one-time tutorial and dan-unlock
 * flags. Start can wipe everything and then seeds level 0 and dan 0 as unlocked. The setters only
 * raise a stored state, and the progress methods turn stored states into display text using
 * Settings limits.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using ESCAPE.UI;
using ESCAPE.DATA;
using ESCAPE.SYSTEM;

namespace ESCAPE.SYSTEM
{
    public class Save_data : MonoBehaviour
    {
        public Main main;
        // Use this for initialization
        void Start()
        {
            // This runs before the seeding below, so a wipe still leaves level 0 and dan 0
            // available.
            if (main.settings.clear_data) {
                PlayerPrefs.DeleteAll ();
            }

            if (!PlayerPrefs.HasKey ("level_0")) {
                PlayerPrefs.SetInt ("level_0", 1);
            }
            if (!PlayerPrefs.HasKey ("dan_0")) {
                PlayerPrefs.SetInt ("dan_0", 1);
            }
        }

        // Update is called once per frame
        void Update()
        {
        
        }

        /// <summary>
        /// Only the two starting keys are reset; other level and dan keys stay in place.
        /// </summary>
        public void initialize() {
            PlayerPrefs.SetInt("level_0", 1);
            PlayerPrefs.SetInt("dan_0", 1);
            PlayerPrefs.Save();
        }

        //levelの読み込み
        public Const.Ui.Level_state get_select_level_data(int level_no) {
            // A missing key reads as Locked, so only levels that were written appear unlocked.
            Const.Ui.Level_state state = Const.Ui.Level_state.Locked;
            string key = "level_" + level_no;
            if (PlayerPrefs.HasKey(key)) {
                state = int_to_level_state(PlayerPrefs.GetInt(key));
            }
            return state;
        }

        //danの読み込み
        public Const.Ui.Level_state get_select_dan_data(int dan_no) {
            Const.Ui.Level_state state = Const.Ui.Level_state.Locked;
            string key = "dan_" + dan_no;
            if (PlayerPrefs.HasKey(key)) {
                state = int_to_level_state(PlayerPrefs.GetInt(key));
            }
            return state;
        }

        //levelの保存
        public void set_select_level_data(int level_no, Const.Ui.Level_state input_state) {
            int num = level_state_to_int(input_state);
            string key = "level_" + level_no;
            // Stored states never go down. With 3 (Two) stored, saving 2 (One) is ignored, while 4
            // (Three) replaces it.
            if (PlayerPrefs.HasKey(key)) {
                if (PlayerPrefs.GetInt(key) < num) {
                    PlayerPrefs.SetInt(key, num);
                    PlayerPrefs.Save();
                }
            } else {
                PlayerPrefs.SetInt(key, num);
                PlayerPrefs.Save();
            }
        }

        //danの保存
        public void set_select_dan_data(int level_no, Const.Ui.Level_state input_state) {
            int num = level_state_to_int(input_state);
            string key = "dan_" + level_no;
            if (PlayerPrefs.HasKey(key)) {
                if (PlayerPrefs.GetInt(key) < num) {
                    PlayerPrefs.SetInt(key, num);
                    PlayerPrefs.Save();
                }
            } else {
                PlayerPrefs.SetInt(key, num);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Integer encoding used in PlayerPrefs: Locked 0, Zero 1, One 2, Two 3, Three 4. An
        /// unmatched state gives 0.
        /// </summary>
        public int level_state_to_int(Const.Ui.Level_state input_state) {
            int state = 0;
            if (input_state == Const.Ui.Level_state.Locked) {
                state = 0;
            } else if (input_state == Const.Ui.Level_state.Zero) {
                state = 1;
            } else if (input_state == Const.Ui.Level_state.One) {
                state = 2;
            } else if (input_state == Const.Ui.Level_state.Two) {
                state = 3;
            } else if (input_state == Const.Ui.Level_state.Three) {
                state = 4;
            }
            return state;
        }

        /// <summary>
        /// Inverse of level_state_to_int; an integer outside 0-4 reads as Locked.
        /// </summary>
        public Const.Ui.Level_state int_to_level_state(int input_int) {
            Const.Ui.Level_state state = Const.Ui.Level_state.Locked;
            if (input_int == 0) {
                state = Const.Ui.Level_state.Locked;
            } else if (input_int == 1) {
                state = Const.Ui.Level_state.Zero;
            } else if (input_int == 2) {
                state = Const.Ui.Level_state.One;
            } else if (input_int == 3) {
                state = Const.Ui.Level_state.Two;
            } else if (input_int == 4) {
                state = Const.Ui.Level_state.Three;
            }
            return state;
        }
        //表示する文字
        public string get_level_progress() {
            int clear_cnt = 0;
            int const_total_level = main.settings.max_level;
            // Each level contributes 0-3 stars, with both Locked and Zero counting 0, so the total
            // is out of max_level*3.
            for (int i = 0; i < const_total_level; i++) {
                Const.Ui.Level_state state = Const.Ui.Level_state.Locked;
                state = get_select_level_data(i); 
                int state_no = 0;
                if (state == Const.Ui.Level_state.Locked) {
                    state_no = 0;
                } else if (state == Const.Ui.Level_state.Zero) {
                    state_no = 0;
                } else if (state == Const.Ui.Level_state.One) {
                    state_no = 1;
                } else if (state == Const.Ui.Level_state.Two) {
                    state_no = 2;
                } else if (state == Const.Ui.Level_state.Three) {
                    state_no = 3;
                }
                clear_cnt += state_no;
            }
            string result_string = string.Empty;
            if (clear_cnt == const_total_level * 3) {
                result_string = "★100%";
            } else { 
                // The percentage has one decimal. With max_level 10 and 7 stars, 7000/30 = 233.3
                // rounds to 233, and dividing by 10 gives 23.3. Any non-zero total shows at least
                // 0.1, and anything short of full shows at most 99.9. For example, 1 star out of
                // 3000 rounds to 0.0 and becomes 0.1.
                float progress_float = (Mathf.RoundToInt((clear_cnt * 1000)/((float) const_total_level * 3)))/10f;
                if (progress_float <= 0.1f && clear_cnt > 0) {
                    progress_float = 0.1f;
                }
                if (progress_float >= 100) {
                    progress_float = 99.9f;
                }
                //最低で0.1、最高99.9にしましょう
                result_string = "★" + progress_float.ToString("00.0") + "%";
            }


            return result_string;
        }

        public string get_dan_progress() {
            int latest_dan = -1;
            int max_dan = main.settings.max_dan;
            for (int i = 0; i < max_dan; i++) {
                string key = "dan_" + i;
                if (PlayerPrefs.HasKey(key)) {
                    // A stored value above 1 means at least one star, and the loop keeps the
                    // highest such index. With dan_2 at 3 and dan_4 at 1, the result is
                    // dan_list[2].
                    if (PlayerPrefs.GetInt(key) > 1) {
                        latest_dan = i;
                    } 
                }
            }
            string result_string = string.Empty;
            if (latest_dan > -1) {
                result_string = main.settings.dan_list[latest_dan];
            }
            return result_string;
        }

        public void hint_used() {
            PlayerPrefs.SetString("hint", get_unix_time_now().ToString());
            PlayerPrefs.Save();
        }

        public void answer_used() {
            PlayerPrefs.SetString("answer", get_unix_time_now().ToString());
            PlayerPrefs.Save();
        }

        public long remaining_time_hint() {
            long output = main.settings.hint_interval_in_seconds;
            if (PlayerPrefs.HasKey("hint")) {
                // Remaining seconds are the interval minus the time since the stored timestamp,
                // clamped at 0. With no timestamp, the hint is available at once. With a 7200 s
                // interval used 1000 s ago, 6200 is returned.
                output -= get_unix_time_now() - long.Parse(PlayerPrefs.GetString("hint"));
            } else {
                output = 0;
            }
            if (output < 0) {
                output = 0;
            }
            return output;
        }

        public long remaining_time_answer() {
            long output = main.settings.answer_interval_in_seconds;
            if (PlayerPrefs.HasKey("answer")) {
                output -= get_unix_time_now() - long.Parse(PlayerPrefs.GetString("answer"));
            } else {
                output = 0;
            }
            if (output <= 0) {
                output = 0;
                // Unlike the hint, an expired answer timestamp is removed, so the next call takes
                // the missing-key path.
                PlayerPrefs.DeleteKey("answer");
            }
            return output;
        }

        //ゲームを始めたときに、チュートリアルを表示します
        public bool has_tutorial_shown(int level, bool is_dan) {
            // The bool part of the key renders as "True" or "False", so level and dan tutorials
            // are tracked separately. The key is written on every call, so the first call returns
            // false and later calls return true.
            string key = "tutorial_" + level + "_" + is_dan;
            bool flag_has_shown = false;
            if (PlayerPrefs.HasKey(key)) {
                flag_has_shown = true;
            }
            PlayerPrefs.SetInt(key, 0);
            return flag_has_shown;
        }
        public bool is_dan_ready() {
            bool flag_is_visited = false;
            //dan unloackが出ている or 覆面のレベルを開いたことがある　→　解禁フラグを立てる
            if (PlayerPrefs.HasKey("level_" + main.settings.dan_unlock_level)) {
                flag_is_visited = true;
            }
                if (PlayerPrefs.HasKey("is_dan_ready")) {
                    flag_is_visited = true;
                }
            return flag_is_visited;
        }
        public void set_dan_ready() {
            // Only the presence of this key is checked; its value is never read.
            PlayerPrefs.SetInt("is_dan_ready", 0);
        }

        public long get_unix_time_now() {
            System.DateTime unixEpoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            // Whole seconds since the Unix epoch in UTC, with fractions truncated by the cast.
            long timestamp = (long)(System.DateTime.UtcNow - unixEpoch).TotalSeconds;
            return timestamp;
        }
    }
}
