/*
 * Whenever this hint window is enabled, its yes button starts unavailable: the flag is cleared,
 * the button and label take the unavailable colors from settings, the collider is turned off and
 * the remaining-time label is emptied.
 */
using UnityEngine;

public class window_hint_controller : MonoBehaviour {
	public UI_controller ui;
	public UILabel main_text;
	public UILabel remaining_time;
	public UIWidget yes_back;
	public UIWidget yes_fore;
	public UIWidget yes_label;
	public BoxCollider box;
	public bool is_hint;
	public bool is_button_available;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
		is_button_available = false;
		yes_fore.color = ui.hitofude_data.settings.button_unavailable;
		yes_label.color = ui.hitofude_data.settings.button_unavailable_label;
		box.enabled = false;

		remaining_time.text = "";
	}
}
