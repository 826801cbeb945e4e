using UnityEngine;
using ESCAPE.SYSTEM;

/// <summary>
/// The one-stroke figure: every available line is drawn once, in one stroke, from point to point.
/// </summary>
public class hitofude_data_controller : MonoBehaviour {

	public Settings settings;

	public hitofude_point_controller[] points;
	public hitofude_line_controller[] lines;

	public GameObject point_prefab;
	public GameObject line_prefab;
	public GameObject points_parent;
	public GameObject lines_parent;

	public int[] answer;
	public hitofude_line_controller[] answer_lines;
	public bool[] quest;

	public hitofude_point_controller current_point;
	public SE_controller se_controller;

	/// <summary>
	/// The first touch starts the stroke; a later one draws the undrawn available line from the
	/// current point to the touched one, if there is one.
	/// </summary>
	public void point_clicked(GameObject hit){
		hitofude_point_controller point = hit.GetComponent<hitofude_point_controller>();
		bool is_line_drawn = false;
		if(current_point == null){
			current_point = point;
		}else{
			hitofude_line_controller line = current_point.get_line(point);
			if(line != null && line.is_available && !line.is_drawn){
				line.is_drawn = true;
				line.refresh_line();
				se_controller.play_audio(SE_controller.SE_list.dot);
				current_point = point;
				is_line_drawn = true;
			}
		}
		refresh_point_availability();
		if(is_line_drawn && is_all_drawn()){
			Main.main_static.game_state_manager.game_clear();
		}
	}

	public bool is_all_drawn(){
		bool result = true;
		foreach(hitofude_line_controller line in lines){
			if(line.is_available && !line.is_drawn){
				result = false;
			}
		}
		return result;
	}

	/// <summary>
	/// Before the first touch any point with an undrawn line can be touched; after it, only the
	/// points joined to the current one by an undrawn line.
	/// </summary>
	public void refresh_point_availability(){
		foreach(hitofude_point_controller point in points){
			hitofude_point_controller.point_state state = hitofude_point_controller.point_state.unavailable;
			if(point == current_point){
				state = hitofude_point_controller.point_state.current;
			}else{
				foreach(hitofude_line_controller line in point.lines){
					if(line.is_available && !line.is_drawn && (current_point == null || line.from == current_point || line.to == current_point)){
						state = hitofude_point_controller.point_state.normal;
					}
				}
			}
			point.change_state(state);
		}
	}
}
