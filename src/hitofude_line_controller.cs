/*
 * Holds one edge of the figure between two points and paints it. initialize registers the line in
 * the lines list of both end points, which point lookups and availability checks scan;
 * refresh_line redraws it between the end points' current local positions and recolours it.
 */
using UnityEngine;

/// <summary>
/// One line of the figure between two points; only available lines are drawn.
/// </summary>
public class hitofude_line_controller : MonoBehaviour {

	public hitofude_data_controller data;
	public hitofude_point_controller from;
	public hitofude_point_controller to;
	public bool is_available;
	public int arrow;
	public bool is_drawn;
	public int answer_no;
	public bool is_quest;

	public UIWidget widget;

	public void initialize(hitofude_data_controller input_data, hitofude_point_controller input_from, hitofude_point_controller input_to, bool input_is_available, int input_arrow){
		data = input_data;
		from = input_from;
		to = input_to;
		is_available = input_is_available;
		arrow = input_arrow;
		name = "line " + from.no + "-" + to.no;
		// Both ends must list the line, because get_line on a point searches only that point's own
		// lines.
		from.lines.Add(this);
		to.lines.Add(this);
	}

	public void set_quest(bool input_is_quest){
		is_quest = input_is_quest;
	}

	public void refresh_line(){
		hitofude_draw_controller.draw_line(this.gameObject, from.transform.localPosition, to.transform.localPosition);
		Color color = data.settings.base_color;
		// The colour checks run in order of precedence: an unavailable line stays in the
		// unavailable colour even if drawn, and a drawn line is red even when it is a quest line.
		if(!is_available){
			color = data.settings.point_unavailable;
		}else if(is_drawn){
			color = data.settings.red;
		}else if(is_quest && data.settings.make_line_gray_when_quest){
			color = data.settings.button_unavailable;
		}
		widget.color = color;
	}
}
