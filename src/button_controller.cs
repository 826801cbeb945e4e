using UnityEngine;
using ESCAPE.SYSTEM;

/// <summary>
/// Starts the level or the rank stage of a level button.
/// </summary>
public class button_controller : MonoBehaviour {

	public enum button_type{
		button_select_level,
		button_select_dan,
	}

	public button_type type;
	public int level;

	/// <summary>
	/// A rank plays a level drawn from its range, and opens the tutorial on slide 6, whose
	/// closing starts the countdown.
	/// </summary>
	public void clicked(UI_controller ui){
		GameObject.FindObjectOfType<SE_controller>().play_audio(SE_controller.SE_list.click);
		ui.scroll.gameObject.SetActive(false);
		if(type == button_type.button_select_level){
			Main.main_static.loader.load_data(level);
		}else if(type == button_type.button_select_dan){
			Main.main_static.loader.load_data(ui.hitofude_data.settings.dan_to_level(level));
			ui.window_tutorial.gameObject.SetActive(true);
			ui.window_tutorial.show(6);
		}
	}
}
