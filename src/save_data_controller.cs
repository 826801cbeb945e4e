/*
 * Stores player progress in PlayerPrefs: one int per level under "level_N" and per dan under
 * "dan_N", holding a state code from 0 to 4, plus Unix timestamps for hint and answer use and
 * flags for tutorials and the dan unlock. Start can wipe everything when settings.clear_data is
 * set, then unlocks level 0 and dan 0 by writing code 1. The setters only raise a stored code and
 * never lower it, and the progress getters read the same keys to build a star percentage and the
 * highest dan name. Cooldowns compare stored seconds with the current UTC time.
 */
using UnityEngine;
using System;

public class save_data_controller : MonoBehaviour {

	public hitofude_data_controller hitofude_data;
	
	void Start () {
		// The wipe runs before the seeding, so a cleared install still starts with the first level
		// and dan open.
		if(hitofude_data.settings.clear_data){
			PlayerPrefs.DeleteAll();
		}
		if( !PlayerPrefs.HasKey("level_0") ){
			PlayerPrefs.SetInt("level_0", 1);
		}
		if( !PlayerPrefs.HasKey("dan_0") ){
			PlayerPrefs.SetInt("dan_0", 1);
		}
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Resets only level_0 and dan_0 to code 1; every other key keeps its value.
	/// </summary>
	public void initialize(){
		PlayerPrefs.SetInt("level_0", 1);
		PlayerPrefs.SetInt("dan_0", 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A missing key reads as Locked; a stored code is mapped back through int_to_level_state.
	/// </summary>
	public button_select_level_controller.level_state get_select_level_data(int level_no){
		button_select_level_controller.level_state state = button_select_level_controller.level_state.Locked;
		string key = "level_" + level_no;
		if( PlayerPrefs.HasKey(key) ){
			state = int_to_level_state( PlayerPrefs.GetInt(key) );
		}
		return state;
	}

	public button_select_level_controller.level_state get_select_dan_data(int dan_no){
		button_select_level_controller.level_state state = button_select_level_controller.level_state.Locked;
		string key = "dan_" + dan_no;
		if( PlayerPrefs.HasKey(key) ){
			state = int_to_level_state( PlayerPrefs.GetInt(key) );
		}
		return state;
	}

	/// <summary>
	/// Writes only when the key is missing or the new code is higher, so a replay with fewer stars
	/// cannot lower a record: a stored 4 (Three) stays when 2 (One) is offered.
	/// </summary>
	public void set_select_level_data(int level_no, button_select_level_controller.level_state input_state){
		int save_data = level_state_to_int(input_state);
		
		string key = "level_" + level_no;
		if( PlayerPrefs.HasKey(key) ){
			if( PlayerPrefs.GetInt(key) < save_data ){
				PlayerPrefs.SetInt(key, save_data);
				PlayerPrefs.Save();
			}
		}else{
			PlayerPrefs.SetInt(key, save_data);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Same keep-the-best rule as set_select_level_data, applied to the dan_ keys.
	/// </summary>
	public void set_select_dan_data(int level_no, button_select_level_controller.level_state input_state){
		int save_data = level_state_to_int(input_state);
		
		string key = "dan_" + level_no;
		if( PlayerPrefs.HasKey(key) ){
			if( PlayerPrefs.GetInt(key) < save_data ){
				PlayerPrefs.SetInt(key, save_data);
				PlayerPrefs.Save();
			}
		}else{
			PlayerPrefs.SetInt(key, save_data);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Codes rise with progress, which the setters' less-than comparison relies on.
	/// </summary>
	public int level_state_to_int(button_select_level_controller.level_state input_state){
		int state = 0;
		if(input_state == button_select_level_controller.level_state.Locked ){
			state = 0;
		}else if(input_state == button_select_level_controller.level_state.Zero ){
			state = 1;
		}else if(input_state == button_select_level_controller.level_state.One ){
			state = 2;
		}else if(input_state == button_select_level_controller.level_state.Two ){
			state = 3;
		}else if(input_state == button_select_level_controller.level_state.Three ){
			state = 4;
		}
		return state;
	}

	/// <summary>
	/// Any code outside 0 to 4 maps to Locked.
	/// </summary>
	public button_select_level_controller.level_state int_to_level_state(int input_int){
		button_select_level_controller.level_state state = button_select_level_controller.level_state.Locked;
		if(input_int == 0 ){
			state = button_select_level_controller.level_state.Locked;
		}else if(input_int == 1 ){
			state = button_select_level_controller.level_state.Zero;
		}else if(input_int == 2 ){
			state = button_select_level_controller.level_state.One;
		}else if(input_int == 3 ){
			state = button_select_level_controller.level_state.Two;
		}else if(input_int == 4 ){
			state = button_select_level_controller.level_state.Three;
		}
		return state;
	}

	/// <summary>
	/// Sums stars over levels 0 to max_level - 1, at most three per level, and formats the share
	/// with one decimal. Example: max_level 100 and 45 stars gives RoundToInt(1000 * 45 / 300) =
	/// 150, then 15.0, shown as ★15.0%.
	/// </summary>
	public string get_level_progress(){
		int count = 0;
		int max_level = hitofude_data.settings.max_level;
		for(int i = 0; i < max_level; i++){
			button_select_level_controller.level_state state = button_select_level_controller.level_state.Locked;
			state = get_select_level_data(i);
			int star_count = 0;
			if(state == button_select_level_controller.level_state.Locked ){
				star_count = 0;
			}else if(state == button_select_level_controller.level_state.Zero ){
				star_count = 0;
			}else if(state == button_select_level_controller.level_state.One ){
				star_count = 1;
			}else if(state == button_select_level_controller.level_state.Two ){
				star_count = 2;
			}else if(state == button_select_level_controller.level_state.Three ){
				star_count = 3;
			}
			count += star_count;
		}
		
		string star = string.Empty;
		// Only a full count prints 100%; the clamps below keep a partial total between 0.1 and
		// 99.9, so rounding shows neither 0% when some stars exist nor 100% when some are missing.
		if(count == max_level * 3){
			star = "★100%";
		}else{
			float progress = (Mathf.RoundToInt(1000 * count
												/ (max_level * 3f)) / 10f);
			// < 0.1%
			if(progress <= 0.1f && count > 0){
				progress = 0.1f;
			}			
			// < 100%
			if(progress >= 100f){
				progress = 99.9f;
			}
			star = "★" + progress.ToString("00.0") + "%";
		}
		
		return star;
	}

	/// <summary>
	/// Returns the name of the highest dan whose stored code is above 1, meaning at least One, or
	/// an empty string when there is none.
	/// </summary>
	public string get_dan_progress(){
		int max_dan = hitofude_data.settings.max_dan;
		int dan = -1;
		for(int i = 0; i < max_dan; i++){
			string key = "dan_" + i;
			if(PlayerPrefs.HasKey(key)){
				if(PlayerPrefs.GetInt(key) > 1){
					dan = i;
				}
			}
		}
		string dan_output = string.Empty;
		if(dan > -1){
			dan_output = hitofude_data.settings.dan_list[dan];
		}
		
		return dan_output;

	}


	public void hint_used(){
		PlayerPrefs.SetString("hint", get_unix_time_now().ToString() );
		PlayerPrefs.Save();
	}

	public void answer_used(){
		PlayerPrefs.SetString("answer", get_unix_time_now().ToString() );
		PlayerPrefs.Save();
	}


	/// <summary>
	/// Remaining cooldown = interval + stored time - now, floored at 0; with no stored use it is 0.
	/// Example: interval 7200, hint used 1000 seconds ago, gives 6200.
	/// </summary>
	public long remaining_time_hint(){
		long remaining_time = hitofude_data.settings.hint_interval_in_seconds;
		if( PlayerPrefs.HasKey("hint") ){
			remaining_time += long.Parse( PlayerPrefs.GetString("hint") ) - get_unix_time_now();
		}else{
			remaining_time = 0;
		}
		if(remaining_time < 0){
			remaining_time = 0;
		}
		return remaining_time;
	}

	/// <summary>
	/// Works like remaining_time_hint, but an expired result also deletes the answer key, so later
	/// calls take the no-key path.
	/// </summary>
	public long remaining_time_answer(){
		long remaining_time = hitofude_data.settings.answer_interval_in_seconds;
		if( PlayerPrefs.HasKey("answer") ){
			remaining_time += long.Parse( PlayerPrefs.GetString("answer") ) - get_unix_time_now();
		}else{
			remaining_time = 0;
		}
		if(remaining_time <= 0){
			remaining_time = 0;
			PlayerPrefs.DeleteKey("answer");
		}
		return remaining_time;
	}

	/// <summary>
	/// Checks and marks in one call: the key is written every time, so the first call for a level
	/// and mode returns false and later calls return true. The bool becomes True or False inside
	/// the key.
	/// </summary>
	public bool has_tutorial_shown(int level, bool is_dan){
		string key = "tutorial_" + level + "_" + is_dan;
		bool is_already_shown = false;
		if( PlayerPrefs.HasKey(key) ){
			is_already_shown = true;
		}
		PlayerPrefs.SetInt(key , 0);
		
		return is_already_shown;
	}

	/// <summary>
	/// True once any value is stored for the dan_unlock_level level, or once set_dan_ready has
	/// stored its flag.
	/// </summary>
	public bool is_dan_ready(){
		bool is_dan_ready = false;
		if( !PlayerPrefs.HasKey("level_" + hitofude_data.settings.dan_unlock_level) ){
			is_dan_ready = false;
		}else{
			is_dan_ready = true;
		}
		if( PlayerPrefs.HasKey("is_dan_ready") ){
			is_dan_ready = true;
		}
		return is_dan_ready;
	}

	public void set_dan_ready(){
		PlayerPrefs.SetInt("is_dan_ready", 0);
	}

	/// <summary>
	/// Unix time in whole seconds; the long cast drops any fraction.
	/// </summary>
	public long get_unix_time_now(){
		DateTime epoch_time_start = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		TimeSpan time_now = (DateTime.UtcNow - epoch_time_start);
		return (long)time_now.TotalSeconds;
	}

}
