/*
 * Counts down on this object's UILabel as MM:SS while counting is on and not paused, then shows
 * 00:00 and reports the time-out to the game state manager. Each frame subtracts the time since
 * last_update_time, which start_count and resume_count reset, so time spent paused is not charged.
 */
using UnityEngine;
using ESCAPE;
using ESCAPE.SYSTEM;

public class time_count_controller : MonoBehaviour {

	public UI_controller ui;
	
	public bool is_counting = false;
	public bool is_paused = false;
	private float remaining_time;
	private float last_update_time;
	
	void Start () {
	
	}
	
	void Update () {
		if(is_counting && !is_paused){
			remaining_time -= Time.time - last_update_time;
			if(remaining_time <= 0){
				time_out();
			}else{
				set_text(remaining_time);
			}
			last_update_time = Time.time;
		}
	}

	/// <summary>
	/// Example: 125.7 seconds gives 2 minutes and floor(5.7) = 5 seconds, shown as 02:05.
	/// </summary>
	public void set_text(float input_remaining_time){
		int mn = Mathf.FloorToInt(input_remaining_time / 60);
		int sc = Mathf.FloorToInt(input_remaining_time % 60);
		GetComponent<UILabel>().text = mn.ToString("D2") + ":" + sc.ToString("D2");
	}

	public void start_count(float input_remaining_time){
		is_counting = true;
		is_paused = false;
		remaining_time = input_remaining_time;
		last_update_time = Time.time;
	}

	public void pause_count(){
		if(is_counting){
			is_paused = true;
		}
	}

	public void resume_count(){
		if(is_counting){
			is_paused = false;
			last_update_time = Time.time;
		}
	}

	public void stop_count(){
		is_counting = false;
	}

	/// <summary>
	/// stop_count runs before the manager call, so Update does not fire time_out again.
	/// </summary>
	public void time_out(){

		GetComponent<UILabel>().text = "00:00";
		
		stop_count();

		Main.main_static.game_state_manager.time_out();
		
	}
	
}
