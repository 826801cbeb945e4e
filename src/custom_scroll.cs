/*
 * Scrolls a grid of child objects in 640-unit-wide coordinates, driven by press and release calls
 * plus per-frame touch or mouse polling. add_gameobject groups items into row objects of
 * max_object_per_line and lays them out from the top limit, and up to eight consecutive rows stay
 * active, tracked by shown_line_pointer. While pressed, Update makes the content follow the
 * pointer on the enabled axes and records the last frame's speed. After release, is_moving lets
 * Update apply decaying inertia and a spring back inside the limits until no spring or inertia
 * remains. change_shown_buttons runs after each Update move to swap rows in and out of the window.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;   

public class custom_scroll : MonoBehaviour {

	/// <summary>
	/// Visible area in local units: 640 wide from left to right, 696 tall by default; Start may
	/// move the bottom.
	/// </summary>
	float limit_y_top = 328;
	float limit_y_bottom = -368;
	float limit_x_left = -320;
	float limit_x_right = 320;
	public float cellWidth = 120;
	public float cellHeight = 120;
	public int max_object_per_line = 5;

	/// <summary>
	/// Rows of added items, in order; children.Count is the row count used for content height and
	/// for the eight-row window.
	/// </summary>
	public List<List<GameObject>> children = new List<List<GameObject>>();
	/// <summary>
	/// Row currently being filled; its Count is the next column index.
	/// </summary>
	public List<GameObject> children_line = new List<GameObject>();
	/// <summary>
	/// Parent object of the open row, or null when the next add must start a new row.
	/// </summary>
	public GameObject children_line_gameobject = null;
	/// <summary>
	/// Row parent objects indexed by row number, toggled by change_shown_buttons.
	/// </summary>
	public List<GameObject> children_line_gameobject_list = new List<GameObject>();
	/// <summary>
	/// Index of the first active row; change_shown_buttons keeps this row and the seven after it
	/// active.
	/// </summary>
	public int shown_line_pointer = 0;

	public bool is_tutorial_window = false;
	public bool is_button_panel = true;

	public bool is_draggable = false;
	public bool is_x_draggable = false;
	public bool is_y_draggable = false;

	public bool is_pressed = false;
	public bool is_moving = false;
	public Vector2 press_started_position;
	public Vector3 press_started_transform_position;
	/// <summary>
	/// Last drag frame's speed in units per second, kept unsigned, with the direction in the
	/// matching sign field; release hands these to the inertia phase.
	/// </summary>
	public float inertia_y = 0;
	public float inertia_x = 0;
	public float inertia_sign_y = 0;
	public float inertia_sign_x = 0;

	public float adjust_spring_power_y = 300;
	public float adjust_spring_power_x = 300;
	public float cell_spring_power  =20;
	public float inertia_brake_power_y = 2000;
	public float inertia_brake_power_x = 2000;

	public bool is_spring_on_x_debug = false;
	public bool is_spring_on_y_debug = false;
	public bool is_inertia_on_x_debug = false;
	public bool is_inertia_on_y_debug = false;

	void Start () {
		if(is_button_panel){
			// Fits the bottom limit to the screen's aspect in 640-wide units: on 640x1136, -(568)
			// * 1 + 400 gives -168, a 496-unit view. Screen.height/2 is integer division.
			limit_y_bottom = -(Screen.height/2) * (640f/Screen.width) + 400;
		}
		}
	
	void Update () {
		if(is_draggable){
			if(is_pressed){
				Vector2 position = new Vector2();

				// Position is absolute from the press start, not incremental, so the content stays
				// under the pointer; a frame where no pointer is read is only logged.
				if(get_touched_position(out position)){

					Vector3 original_position = this.transform.localPosition;

					float delta_x = 0;
					if(is_x_draggable){
						delta_x = (position - press_started_position).x;
					}

					float delta_y = 0;
					if(is_y_draggable){
						delta_y = (position - press_started_position).y;
					}

					Vector3 render_position = press_started_transform_position + new Vector3(delta_x, delta_y, 0);

					this.transform.localPosition = render_position;

					if(is_x_draggable){
						// Speed is this frame's displacement over deltaTime; the value after the
						// last drag frame becomes the release velocity.
						inertia_x = Mathf.Abs((render_position - original_position).x / Time.deltaTime);
						inertia_sign_x = Mathf.Sign((render_position - original_position).x);

					}
					
					if(is_y_draggable){
						inertia_y = Mathf.Abs((render_position - original_position).y / Time.deltaTime);
						inertia_sign_y = Mathf.Sign((render_position - original_position).y);
					}

					change_shown_buttons();

				}else{
					Debug.LogError("cannot detect pressed position!");
				}
			}else if(is_moving){
				bool spring_x = false;
				bool inertia_x_bool = false;
				bool spring_y = false;
				bool inertia_y_bool = false;
				float inertia_delta_x = 0;
				float spring_delta_x = 0;
				float inertia_delta_y = 0;
				float spring_delta_y = 0;
				float new_delta_x = 0;
				float new_delta_y = 0;


				if(is_x_draggable){
					spring_x = true;
					inertia_x_bool = true;

					// about spring
					float out_bound_length_x = get_out_bound_length_x(this.transform.localPosition);
					// new_delta_x is -1 when the content is left of zero, +1 past the far limit
					// and 0 inside; the final adjustment uses it to pick which bound to snap to.
					new_delta_x = Mathf.Sign(out_bound_length_x);

					if(out_bound_length_x == 0){
						new_delta_x = 0;
					}

					// about inertia
					if(inertia_x > 0){
						// Inertia moves along the remembered sign, and the speed is used before
						// braking, so the first frame after release uses the full drag speed.
						inertia_delta_x = inertia_sign_x * inertia_x * Time.deltaTime;
						// The speed drops by the brake power per second. Results below 1, including
						// negative ones, are zeroed next.
						inertia_x -= Time.deltaTime * inertia_brake_power_x;

						if(inertia_x < 1){
							inertia_x = 0;
						}
					}else{
						inertia_x_bool = false;
					}

					// about spring
					spring_delta_x = -1 * out_bound_length_x * adjust_spring_power_x * Time.deltaTime;

					// Tutorial windows also snap to cells 960 units apart: with x = 400, (560 %
					// 960) - 480 = 80, so the pull is toward x = 320. Past ±160 while still moving
					// that way, the offset is flipped so the pull carries into the next cell;
					// otherwise it is capped at ±160.
					if(is_tutorial_window && out_bound_length_x == 0){
						// about spring
						float local_position_x = 0;

						local_position_x = ((int)this.transform.localPosition.x + 160) % 960 - 480;

						if(local_position_x < -160 && inertia_sign_x * inertia_x < 0){
							local_position_x = 160;
						}

						if(local_position_x > 160 && inertia_sign_x * inertia_x > 0){
							local_position_x = -160;
						}

						if (Mathf.Abs(local_position_x) > 160) {
							local_position_x = Mathf.Sign(local_position_x)*160;
						}

						spring_delta_x += -1 * local_position_x * cell_spring_power * Time.deltaTime;


					}

					
					// A spring step under one unit becomes a fixed one-unit step toward the limit,
					// so the return finishes; inside the limits that step is zero, which also
					// drops a tutorial snap pull under one unit.
					if(Mathf.Abs(spring_delta_x) < 1){
						spring_delta_x = -1 * new_delta_x;
					}
					
				}

				// Same spring and inertia as on x, without cell snapping; content height comes
				// from the row count.
				if(is_y_draggable){
					spring_y = true;
					inertia_y_bool = true;

					float out_bound_length_y = get_out_bound_length_y(this.transform.localPosition);

					// about spring
					new_delta_y = Mathf.Sign(out_bound_length_y);

					if(out_bound_length_y == 0){
						new_delta_y = 0;
					}


					if(inertia_y > 0){
						inertia_delta_y = inertia_sign_y * inertia_y * Time.deltaTime;
						inertia_y -= Time.deltaTime * inertia_brake_power_y;

						if(inertia_y < 1){
							inertia_y = 0;
						}
					}else{
						inertia_y_bool = false;
					}

					spring_delta_y = -1 * out_bound_length_y * adjust_spring_power_y * Time.deltaTime;



					if(Mathf.Abs(spring_delta_y) < 1){
						spring_delta_y = -1 * new_delta_y;
					}


				}

				
				Vector3 delta_position = new Vector3(spring_delta_x, spring_delta_y, 0);
				Vector3 inertia_delta = new Vector3(inertia_delta_x, inertia_delta_y, 0);

				// Spring and inertia steps are summed, so inertia can carry the content further
				// out while the spring pulls back.
				Vector3 new_position = this.transform.localPosition + delta_position  + inertia_delta;

				float x = new_position.x;
				float y = new_position.y;
				float z = new_position.z;

				//adjust new position.
				if(is_x_draggable && Mathf.Abs(get_out_bound_length_x(new_position)) < 1){
					if(new_delta_x == -1){
						x = 0;
						inertia_x = 0;
						inertia_x_bool = false;
					}else if(new_delta_x == 1){
						float bound = limit_x_right -limit_x_left;
						float total_width = max_object_per_line * cellWidth;

						if(total_width - bound < 0){
							x = 0;
						}else{
							x = total_width - bound;
						}
						inertia_x = 0;
						inertia_x_bool = false;
					}

					spring_x = false;
				}

				if(is_y_draggable && Mathf.Abs(get_out_bound_length_y(new_position)) < 1){
					if(new_delta_y == -1){
						y = 0;
						inertia_y = 0;
						inertia_y_bool = false;
					}else if(new_delta_y == 1){
						float bound = limit_y_top -limit_y_bottom;
						float total_height = children.Count * cellHeight;

						if(total_height - bound < 0){
							y = 0;
						}else{
							y = total_height - bound;
						}

						inertia_y = 0;
						inertia_y_bool = false;
					}

					spring_y = false;
				}

				new_position = new Vector3(x, y, z);

				this.transform.localPosition = new_position;

				is_spring_on_x_debug = spring_x;
				is_spring_on_y_debug = spring_y;
				is_inertia_on_x_debug = inertia_x_bool;
				is_inertia_on_y_debug = inertia_y_bool;
				// Motion ends once no axis has spring or inertia left; pressed(false) is what
				// starts it again.
				is_moving = inertia_x_bool || spring_x || inertia_y_bool || spring_y;

				change_shown_buttons();

			}
		}
		
	}


	/// <summary>
	/// Overshoot on y: negative for content below zero, the excess over total height minus view
	/// height past the far end, and 0 inside. For example, 10 rows of 120 in a 696 view allow 0 to
	/// 504, so y = 600 returns 96. When content is shorter than the view, any positive y counts as
	/// overshoot.
	/// </summary>
	public float get_out_bound_length_y(Vector3 input_position){

		float back = 0;
		float bound = limit_y_top -limit_y_bottom;
		float total_height = children.Count * cellHeight;

		if(input_position.y == 0){
			back = 0;
		}else if(input_position.y < 0){
			back = input_position.y;
		}else if(total_height - bound < 0){
			back = input_position.y;
		}else if(input_position.y > total_height - bound){
			back = input_position.y - (total_height - bound);
		}

		return back;
	}

	/// <summary>
	/// Same rule on x with width max_object_per_line * cellWidth; by default 600 is under the 640
	/// view, so any positive x counts as overshoot.
	/// </summary>
	public float get_out_bound_length_x(Vector3 input_position){

		float back = 0;
		float bound = limit_x_right -limit_x_left;
		float total_width = max_object_per_line * cellWidth;

		if(input_position.x == 0){
			back = 0;
		}else if(input_position.x < 0){
			back = input_position.x;
		}else if(total_width - bound < 0){
			back = input_position.x;
		}else if(input_position.x > total_width - bound){
			back = input_position.x - (total_width - bound);
		}

		return back;
	}

	/// <summary>
	/// Centers the pixel on the screen and scales both axes by 640/width to match the layout units;
	/// on 1280x720, pixel (1280, 720) maps to (320, 180).
	/// </summary>
	public Vector2 screen_position_to_local_position(Vector2 input_position){
		return new Vector2(
			(input_position.x - Screen.width/2) * (640f/Screen.width),
			(input_position.y - Screen.height/2) * (640f/Screen.width)
			);
	}

	/// <summary>
	/// Touch 0 is read first and a held left mouse button overrides it; with neither, it returns
	/// false and outputs the converted screen origin.
	/// </summary>
	public bool get_touched_position(out Vector2 output_position){

		Vector2 position = new Vector2();
		bool found = false;


		if (Input.touchCount > 0) {
			found = true;
			position = Input.GetTouch(0).position;
		}

		if (Input.GetMouseButton(0)) {
			found = true;
			position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}

		output_position = screen_position_to_local_position(position);

		return found;

	}

	/// <summary>
	/// Called with true on press to record where the drag started, and with false on release to
	/// start the inertia and spring phase in Update.
	/// </summary>
	public void pressed(bool input_is_pressed){
		is_pressed = input_is_pressed;

		if(input_is_pressed){
			press_started_transform_position = this.transform.localPosition;

			if(!get_touched_position(out press_started_position)){
				Debug.LogError("cannot detect pressed position!");
			};

		}else{
			is_moving = true;
		}


	}

	/// <summary>
	/// Moves only along y by delta.y; the axis flags, limits and row visibility are not consulted.
	/// </summary>
	public void drag(Vector2 delta){
		this.transform.localPosition = this.transform.localPosition + new Vector3(0, delta.y, 0);

	}

	/// <summary>
	/// Returns the content to the top on y, keeping x and z, and resyncs the visible rows.
	/// </summary>
	public void initialize_position(){
		Vector3 my_position = this.transform.localPosition;

		this.transform.localPosition = new Vector3(my_position.x, 0, my_position.z);
		change_shown_buttons();
	}

	public void add_gameobject(GameObject input_gameobject){
		//find position

		if(children_line_gameobject == null){
			children_line = new List<GameObject>();
			children.Add(children_line);

			children_line_gameobject = new GameObject();
			children_line_gameobject.name = "line " + children.Count;

			if(children.Count > 8){
				children_line_gameobject.SetActive(false);
			}

			// Row parents sit at the scroll's origin with unit scale, so items are laid out
			// relative to the scroll itself.
			children_line_gameobject.transform.parent = this.transform;
			children_line_gameobject.transform.localPosition = new Vector3(0,0,0);
			children_line_gameobject.transform.localScale = new Vector3(1,1,1);

			children_line_gameobject_list.Add(children_line_gameobject);

		}

		input_gameobject.transform.parent = children_line_gameobject.transform;

		// Gives level buttons a back-reference to this scroll.
		if(input_gameobject.GetComponent<button_select_level_controller>() != null){
			input_gameobject.GetComponent<button_select_level_controller>().scroll = this;
		}

		Vector3 my_position = input_gameobject.transform.localPosition;
		// Centers the row: with 5 per line and cellWidth 120, x_adjust is 300, so columns land at
		// -240, -120, 0, 120 and 240; row 0 sits at 328 - 60 = 268 and each later row 120 lower.
		float x_adjust = (max_object_per_line * cellWidth) / 2;

		int y_pointer = children.Count - 1;
		input_gameobject.transform.localPosition = new Vector3((children_line.Count + 0.5f) * cellWidth - x_adjust, (limit_y_top - (y_pointer + 0.5f) * cellHeight), my_position.z);

		children_line.Add(input_gameobject);

		// A full row closes, so the next add opens a new one; a partial last row stays open.
		if(children_line.Count == max_object_per_line){
			print("line count:" + children.Count);
			children_line_gameobject = null;
		}

	}

	/// <summary>
	/// Works out the first visible row and toggles only the rows entering or leaving the eight-row
	/// window from the pointer up to pointer + 8.
	/// </summary>
	public void change_shown_buttons(){
		int new_pointer = 0;

		float out_bound_length_y = get_out_bound_length_y(this.transform.localPosition);

		if(out_bound_length_y == 0){
			// Inside the range, y / cellHeight gives the rows scrolled past: y = 250 with 120
			// cells gives 2. Overshoot below pins to row 0, and overshoot past the end pins to the
			// last eight rows.
			new_pointer = Mathf.FloorToInt((this.transform.localPosition.y)/cellHeight);
		}else if(out_bound_length_y < 0){
			new_pointer = 0;
		}else if(out_bound_length_y > 0){
			new_pointer = System.Math.Max(children.Count - 8, 0);
		}

		print(new_pointer);

		//hide old buttons lines
		if(shown_line_pointer != new_pointer){
			int diff = 8;
			int tmp_old_pointer = shown_line_pointer+diff;
			int tmp_new_pointer = new_pointer+diff;

			int i_start = 0;
			int i_end = 0;


		 
			if(shown_line_pointer < new_pointer){
				i_start = shown_line_pointer;
				i_end = tmp_old_pointer>new_pointer ? new_pointer :tmp_old_pointer ;

			}else{
				i_end = tmp_old_pointer;
				i_start = tmp_new_pointer<shown_line_pointer ? shown_line_pointer :tmp_new_pointer;
			 
			}

			if(i_end > children.Count){
				i_end = children.Count;
			}

			for(int i=i_start; i< i_end; i++){
				print("hiding line:" + i);
				children_line_gameobject_list[i].SetActive(false);
			}


		}



		// Shows rows in the new window but not the old one: from 2 to 3 shows row 10, and from 3
		// to 2 shows row 2. Both passes use the old pointer, which is only updated after them.
		if(shown_line_pointer != new_pointer){

			int diff = 8;
			int tmp_old_pointer = shown_line_pointer+diff;
			int tmp_new_pointer = new_pointer+diff;

			int i_start = 0;
			int i_end = 0;
		 
			if(shown_line_pointer < new_pointer){
				i_end = tmp_new_pointer;
				i_start = tmp_old_pointer<new_pointer ? new_pointer :tmp_old_pointer ;
			 
			}else{
				i_start = new_pointer;
				i_end = tmp_new_pointer<shown_line_pointer ? tmp_new_pointer :shown_line_pointer ;
			}

			if(i_end > children.Count){
				i_end = children.Count;
			}

			for(int i=i_start; i< i_end; i++){
				children_line_gameobject_list[i].SetActive(true);
			}
			
		}

		shown_line_pointer = new_pointer;




	}
}
