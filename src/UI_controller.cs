using UnityEngine;
using ESCAPE.SYSTEM;

/// <summary>
/// The level list, the rank timer's label, and the touch panel's link to the one-stroke figure.
/// </summary>
public class UI_controller : MonoBehaviour {

	public hitofude_data_controller hitofude_data;
	public UILabel UI_label_large;
	public bool is_repositioning_screen;

	public custom_scroll scroll;
	public GameObject button_select_level_prefab;
	public save_data_controller save_data;
	public ESCAPE.UI.Window_tutorial_controller window_tutorial;
	public button_touch_panel_controller touch_panel;

	//一回のタッチで一点だけ
	public bool is_touch_panel_pressed;

	/// <summary>
	/// One button a level, labelled from 1, then one a rank.
	/// </summary>
	void Start () {
		Settings settings = hitofude_data.settings;
		for(int i = 0; i < settings.max_level; i++){
			add_button(i, (i + 1).ToString(), save_data.get_select_level_data(i), false);
		}
		for(int i = 0; i < settings.max_dan; i++){
			add_button(i, settings.int_to_dan(i), save_data.get_select_dan_data(i), true);
		}
	}

	void Update () {
		if(!Input.GetMouseButton(0) && Input.touchCount == 0){
			is_touch_panel_pressed = false;
		}
	}

	void add_button(int input_level, string input_label, button_select_level_controller.level_state input_state, bool input_is_dan){
		GameObject ob = (GameObject)Instantiate(button_select_level_prefab);
		scroll.add_gameobject(ob);
		button_select_level_controller button = ob.GetComponent<button_select_level_controller>();
		button.ui = this;
		button.change_label(input_level, input_label, input_state, input_is_dan);
		button.show_button();
		button.enable_button();
	}

	/// <summary>
	/// input_position is in the figure's units; the point within half the collider diameter gets
	/// the touch, once a press.
	/// </summary>
	public void button_touch_panel_pressed(Vector2 input_position){
		if(!is_touch_panel_pressed){
			is_touch_panel_pressed = true;
			foreach(hitofude_point_controller point in hitofude_data.points){
				Vector2 distance = new Vector2(point.transform.localPosition.x, point.transform.localPosition.y) - input_position;
				if(distance.magnitude <= hitofude_data.settings.point_collider_diameter / 2f){
					hitofude_data.point_clicked(point.gameObject);
					break;
				}
			}
		}
	}

	public void button_touch_panel_unpressed(){
		is_touch_panel_pressed = false;
	}

	public void button_touch_panel_pinched(Vector2 input_position, float input_scale){
		Vector3 position = touch_panel.touch_position.localPosition;
		touch_panel.touch_position.localPosition = new Vector3(input_position.x, input_position.y, position.z);
		touch_panel.touch_scale.localScale = new Vector3(input_scale, input_scale, 1f);
	}
}
