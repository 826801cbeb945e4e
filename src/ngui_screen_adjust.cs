/*
 * On start, moves this object to a position the settings compute from its object_type, keeping its
 * own z, and result stars are also scaled to 0.7 on the ipad_3_4 screen type. reposition looks up
 * the scene's Ui object on each call, so one must exist, and it can be called again to reapply the
 * layout.
 */
using UnityEngine;
using ESCAPE.UI;
using ESCAPE.SYSTEM;

public class ngui_screen_adjust : MonoBehaviour {
	public enum object_type{
		normal_mode,
		dan_mode,
		large_label_level,
		small_label_level,
		large_label_dan,
		small_label_dan,
		result_button,
		applimotion,
		result_stars,
		turn_label_level,
		turn_label_dan,
		hitofude_touch_panel
	};

	public object_type type;

	// Use this for initialization
	void Start () {
		reposition();
	}

	public void reposition(){
		Ui ui = FindObjectOfType<Ui>();

		Vector2 result = ui.main.settings.object_reposition(type);
		Vector3 position = this.transform.localPosition;
		this.transform.localPosition = new Vector3(result.x, result.y, position.z);

		if(type == object_type.result_stars && ui.main.settings.get_screen_type() == Settings.screen_type_enum.ipad_3_4){
			this.transform.localScale = new Vector3(0.7f, 0.7f, 1);

		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
