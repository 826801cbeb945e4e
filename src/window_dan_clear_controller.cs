/*
 * Shows a result window whose label is either a given text or a fixed message for the cleared,
 * time-out or game-over state. wait_end hides the window, and when wait_for_seconds is run as a
 * coroutine, it does so after a delay.
 */
using UnityEngine;
using System.Collections;

public class window_dan_clear_controller : MonoBehaviour {

	public UILabel label;
	public animation_state state;

	public enum animation_state
	{
		cleared,
		time_out,
		game_over
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void show_window(string input_text) {
		label.text = input_text;
		this.gameObject.SetActive (true);
	}

	public void show_window(animation_state input_state) {
		set_text (input_state);
		// Only this overload records state; the string overload leaves it as it was.
		state = input_state;
		this.gameObject.SetActive (true);
	}

	void set_text(animation_state input_state) {
		string text = string.Empty;

		if (input_state == animation_state.time_out) {
			text = "Time Out";
		} else if (input_state == animation_state.game_over) {
			text = "Game Over";
		} else if (input_state == animation_state.cleared) {
			text = "Cleard!";
		}

		label.text = text;
	}

	IEnumerator wait_for_seconds(float time) {
		yield return new WaitForSeconds(time);
		wait_end();
	}

	public void wait_end() {
		this.gameObject.SetActive (false);
	}
}
