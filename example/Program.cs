/*
 * Builds the scene, runs one frame and then reads commands from standard input line by line. Each
 * accepted line drives Host with its parsed numbers and is followed by a text picture of the
 * screen. describe gathers the game state, the board, the result window, the timer label, the
 * tutorial slide, the level list and the one-stroke figure, and skips each part whose objects are
 * inactive or empty. Positions print as rounded screen pixels through Host.to_screen, which is the
 * pixel space that tap, swipe and the other commands take.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ESCAPE.DATA;
using ESCAPE.SYSTEM;
using ESCAPE.UI;

/// <summary>
/// Starts the game and plays it from standard input, one word a line: tap X Y, swipe X1 Y1 X2 Y2,
/// drag X1 Y1 X2 Y2, wait SECONDS, wheel X Y D, pinch X Y D1 D2. After each line it prints what the
/// screen shows. `hitofude N` on the command line starts with figure N instead of the list.
/// </summary>
public static class Program {

	public static int Main(string[] args){
		Scene scene = Scene.build();
		// Start runs on this first frame, and UI_controller.Start makes the level buttons then. A
		// figure named on the command line is loaded only after this frame.
		Host.frame();
		// With exactly `hitofude N` the list is hidden and figure N is loaded. Any other arguments
		// are ignored and the list stays. int.Parse throws when N is not an integer.
		if(args.Length == 2 && args[0] == "hitofude"){
			scene.scroll.gameObject.SetActive(false);
			scene.hitofude_loader.load_data(int.Parse(args[1]));
		}
		Console.Out.Write(describe(scene));
		string line;
		while((line = Console.In.ReadLine()) != null){
			// Runs of spaces collapse because empty entries are dropped. Blank lines and lines
			// starting with # are skipped without any output.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0 || words[0].StartsWith("#")){
				continue;
			}
			// Every word after the command is parsed with the invariant culture, so "1.5" works
			// and "1,5" throws FormatException, which ends the program.
			float[] n = new float[words.Length - 1];
			for(int i = 1; i < words.Length; i++){
				n[i - 1] = float.Parse(words[i], System.Globalization.CultureInfo.InvariantCulture);
			}
			// A command is accepted only with its exact count of numbers. "tap 10" or "tap 10 20
			// 30" falls to the last branch, which prints the line and skips both the echo and the
			// screen picture.
			if(words[0] == "tap" && n.Length == 2){
				Host.tap(n[0], n[1]);
			}else if(words[0] == "swipe" && n.Length == 4){
				Host.swipe(n[0], n[1], n[2], n[3]);
			}else if(words[0] == "drag" && n.Length == 4){
				Host.drag(n[0], n[1], n[2], n[3]);
			}else if(words[0] == "wait" && n.Length == 1){
				Host.wait(n[0]);
			}else if(words[0] == "wheel" && n.Length == 3){
				Host.wheel(n[0], n[1], n[2]);
			}else if(words[0] == "pinch" && n.Length == 4){
				Host.pinch(n[0], n[1], n[2], n[3]);
			}else{
				Console.Out.WriteLine("unknown input: " + line);
				continue;
			}
			Console.Out.WriteLine("> " + line.Trim());
			Console.Out.Write(describe(scene));
		}
		return 0;
	}

	/// <summary>
	/// Example: on a 320 by 568 screen the unit is 0.5, so (64, -128) becomes (32 + 160, -64 + 284)
	/// = (192, 220).
	/// </summary>
	static string pixel(Vector3 position){
		Vector2 p = Host.to_screen(position);
		return "(" + Mathf.RoundToInt(p.x) + "," + Mathf.RoundToInt(p.y) + ")";
	}

	/// <summary>
	/// What the screen shows: the board, the labels, the list, the tutorial and the figure.
	/// </summary>
	public static string describe(Scene scene){
		StringBuilder text = new StringBuilder();
		text.Append("state: " + scene.game_state_manager.game_state + "\n");
		describe_board(scene, text);
		if(scene.result_window.gameObject.activeInHierarchy){
			text.Append("window: " + scene.result_window.label.text + "\n");
		}
		// An empty large label means no timer is shown, so the line is left out.
		if(scene.ui_controller.UI_label_large.text != ""){
			text.Append("timer: " + scene.ui_controller.UI_label_large.text + "\n");
		}
		if(scene.tutorial.gameObject.activeInHierarchy){
			text.Append("tutorial: slide " + scene.tutorial.slide_no + "\n");
		}
		describe_list(scene, text);
		describe_figure(scene, text);
		return text.ToString();
	}

	/// <summary>
	/// Reads the board off the images: cells . # o (lock base) G (gate) L l (locked gate closed,
	/// open); blocks H (human) K (killer) k (key), a number group's count, a b c ... (normal groups).
	/// </summary>
	static void describe_board(Scene scene, StringBuilder text){
		// Only cell images, the ones with block_base set, decide left and top, so the grid origin
		// is the top-left cell and blocks are placed relative to it.
		List<Block_image> images = new List<Block_image>();
		float left = float.MaxValue;
		float top = float.MinValue;
		foreach(Block_image image in scene.block_image_list.block_image_list){
			if(image != null && image.gameObject.activeInHierarchy){
				images.Add(image);
				if(image.block_base != null){
					left = Math.Min(left, image.transform.position.x);
					top = Math.Max(top, image.transform.position.y);
				}
			}
		}
		// No active cell image, as before a level loads, means no board lines at all.
		if(left == float.MaxValue){
			return;
		}
		int columns = scene.data.block_base_list.max_x;
		int rows = scene.data.block_base_list.max_y;
		char[,] grid = new char[rows, columns];
		string selected = "";
		foreach(Block_image image in images){
			// Cells are 64 units apart, as Block_image.reposition places them. Example: an image
			// 130 right of left gives 2.03, which is column 2; one 64 below top is row 1. Rows
			// grow as y falls.
			int column = Mathf.RoundToInt((image.transform.position.x - left) / 64f);
			int row = Mathf.RoundToInt((top - image.transform.position.y) / 64f);
			if(column < 0 || column >= columns || row < 0 || row >= rows){
				continue;
			}
			// A cell fills its square only while the square is empty, and a block always
			// overwrites it, so blocks show over cells in either list order.
			if(image.block_base != null && grid[row, column] == '\0'){
				grid[row, column] = cell_char(image.block_base);
			}else if(image.block != null){
				grid[row, column] = block_char(image);
				// If several images show the mark, the last one in the list names the group.
				if(image.selected_mark.activeSelf){
					selected = image.block.current_group.name;
				}
			}
		}
		// The cell size is 64 units scaled by width / 640, for example 32 px on a 320-wide screen.
		text.Append("board: top-left cell at " + pixel(new Vector3(left, top, 0)) + " px, " + Mathf.RoundToInt(64f * Screen.width / 640f) + " px a cell\n");
		for(int row = 0; row < rows; row++){
			for(int column = 0; column < columns; column++){
				text.Append(grid[row, column] == '\0' ? ' ' : grid[row, column]);
			}
			text.Append("\n");
		}
		if(selected != ""){
			text.Append("selected: " + selected + "\n");
		}
	}

	/// <summary>
	/// Any base type other than the four checked prints '.'. A locked gate prints L while closed
	/// and l in any other state.
	/// </summary>
	static char cell_char(Block_base cell){
		char c = '.';
		if(cell.block_base_type == Const.Data.Block_base_type.wall){
			c = '#';
		}else if(cell.block_base_type == Const.Data.Block_base_type.lock_base){
			c = 'o';
		}else if(cell.block_base_type == Const.Data.Block_base_type.gate){
			c = 'G';
		}else if(cell.block_base_type == Const.Data.Block_base_type.locked_gate){
			c = cell.block_base_state == Const.Data.Block_base_state.gate_closed ? 'L' : 'l';
		}
		return c;
	}

	/// <summary>
	/// Example: group 0 gives 'a' and group 27 gives 'b'. The human, killer and key types replace
	/// the letter. A number group prints its count label's one character, or '+' when the text is
	/// empty or longer, as with 12.
	/// </summary>
	static char block_char(Block_image image){
		Block_group group = image.block.current_group;
		char c = (char)('a' + group.group_no % 26);
		if(group.block_group_type == Const.Data.Block_group_type.human){
			c = 'H';
		}else if(group.block_group_type == Const.Data.Block_group_type.killer){
			c = 'K';
		}else if(group.block_group_type == Const.Data.Block_group_type.key){
			c = 'k';
		}else if(group.block_group_type == Const.Data.Block_group_type.number){
			c = image.count_label.text.Length == 1 ? image.count_label.text[0] : '+';
		}
		return c;
	}

	/// <summary>
	/// One "list:" line for each active scroll line. children and children_line_gameobject_list are
	/// both indexed by the same i.
	/// </summary>
	static void describe_list(Scene scene, StringBuilder text){
		if(!scene.scroll.gameObject.activeInHierarchy){
			return;
		}
		for(int i = 0; i < scene.scroll.children.Count; i++){
			if(!scene.scroll.children_line_gameobject_list[i].activeInHierarchy){
				continue;
			}
			text.Append("list:");
			foreach(GameObject button_go in scene.scroll.children[i]){
				button_select_level_controller button = button_go.GetComponent<button_select_level_controller>();
				text.Append(" [" + button.label_text + " " + button.state + " " + pixel(button_go.transform.position) + "]");
			}
			text.Append("\n");
		}
	}

	/// <summary>
	/// Nothing prints until a figure has points. Only the x scale is printed, and a pinch sets x
	/// and y to the same value. The offset goes through pixel like a point, so an unmoved figure
	/// prints the screen centre.
	/// </summary>
	static void describe_figure(Scene scene, StringBuilder text){
		hitofude_data_controller data = scene.hitofude_data;
		if(data.points.Length == 0){
			return;
		}
		Transform position = scene.touch_panel.touch_position;
		text.Append("figure: scale " + scene.touch_panel.touch_scale.localScale.x.ToString("0.00") + ", offset " + pixel(position.localPosition) + "\n");
		foreach(hitofude_point_controller point in data.points){
			text.Append("point " + point.no + " " + pixel(point.transform.position) + " " + point.state + "\n");
		}
		foreach(hitofude_line_controller line in data.lines){
			// unavailable takes precedence over drawn.
			string state = line.is_drawn ? "drawn" : "undrawn";
			if(!line.is_available){
				state = "unavailable";
			}
			text.Append("line " + line.from.no + "-" + line.to.no + " " + state + "\n");
		}
	}
}
