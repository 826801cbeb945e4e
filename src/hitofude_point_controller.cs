using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One point of the figure: where it is, whether it can be touched next, and the lines that end
/// at it.
/// </summary>
public class hitofude_point_controller : MonoBehaviour {

	public enum point_state{
		normal,
		unavailable,
		current,
	}

	public hitofude_data_controller data;
	public int no;
	public int x;
	public int y;
	public point_state state;
	public List<hitofude_line_controller> lines = new List<hitofude_line_controller>();

	public UIWidget widget;
	public BoxCollider box;

	public void initialize(hitofude_data_controller input_data, int input_no, int input_x, int input_y, point_state input_state){
		data = input_data;
		no = input_no;
		x = input_x;
		y = input_y;
		name = "point " + input_no;
		box.size = new Vector3(data.settings.point_collider_diameter, data.settings.point_collider_diameter, 1f);
		change_state(input_state);
	}

	/// <summary>
	/// Fits the figure into a square of the hitofude width centred at (0, offset y), keeping its
	/// proportions; y in the file grows downward.
	/// </summary>
	public void set_position(float min_x, float max_x, float min_y, float max_y){
		float width = data.settings.get_hitofude_width();
		float size = max_x - min_x;
		if(max_y - min_y > size){
			size = max_y - min_y;
		}
		float ratio = 0f;
		if(size > 0f){
			ratio = width / size;
		}
		float position_x = (x - (min_x + max_x) / 2f) * ratio;
		float position_y = ((min_y + max_y) / 2f - y) * ratio + data.settings.get_hitofude_offset_y();
		this.transform.localPosition = new Vector3(position_x, position_y, this.transform.localPosition.z);
	}

	/// <summary>
	/// Marks the line from this point to point next_no as that step of the answer.
	/// </summary>
	public hitofude_line_controller set_line_answer_no(int next_no, int step){
		hitofude_line_controller result = get_line(data.points[next_no]);
		if(result != null){
			result.answer_no = step;
		}
		return result;
	}

	/// <summary>
	/// The line between this point and the other, or null.
	/// </summary>
	public hitofude_line_controller get_line(hitofude_point_controller other){
		hitofude_line_controller result = null;
		foreach(hitofude_line_controller line in lines){
			if((line.from == this && line.to == other) || (line.from == other && line.to == this)){
				result = line;
			}
		}
		return result;
	}

	public void change_state(point_state input_state){
		state = input_state;
		if(state == point_state.current){
			widget.color = data.settings.red;
		}else if(state == point_state.unavailable){
			widget.color = data.settings.point_unavailable;
		}else{
			widget.color = data.settings.base_color;
		}
	}
}
