/*
 * Builds in code the object tree an editor scene would hold. Under one UI Root it makes Main with
 * its data, loader and system buttons, the camera, the audio, the result window, the block images,
 * the level list with its timer, tutorial, title and panel, and the one-stroke figure with its
 * touch panel. Components are linked by plain field assignment before the first frame, which is
 * when their Start runs. Prefabs are unparented asset objects that the components copy with
 * Instantiate. The returned Scene keeps references for Program to read.
 */
using System.Collections.Generic;
using UnityEngine;
using ESCAPE.AUDIO;
using ESCAPE.DATA;
using ESCAPE.SYSTEM;
using ESCAPE.UI;

/// <summary>
/// The one scene that the editor would hold, built in code with the inspector's values. Units are
/// the game's 640-wide virtual pixels, the UI root at the screen's centre.
/// </summary>
public class Scene {

	/// <summary>
	/// References kept for Program. The components hold their own links to each other, set in
	/// build.
	/// </summary>
	public Main main;
	public Settings settings;
	public Loader loader;
	public Data data;
	public Game_state_manager game_state_manager;
	public System_button system_button;
	public Block_image_list block_image_list;
	public BGM_controller bgm;
	public SE_controller se;
	public window_dan_clear_controller result_window;
	public GameObject button_undo;
	public GameObject button_restart;

	public UI_controller ui_controller;
	public custom_scroll scroll;
	public save_data_controller save_data;
	public time_count_controller timer;
	public Window_tutorial_controller tutorial;
	public Background_title_controller title;
	public panel_scroll_controller panel;

	public hitofude_data_controller hitofude_data;
	public hitofude_data_loader hitofude_loader;
	public button_touch_panel_controller touch_panel;

	/// <summary>
	/// The position is set after parenting, so x, y and z are relative to the parent, or to the
	/// world when parent is null.
	/// </summary>
	static GameObject make(string name, GameObject parent, float x, float y, float z){
		GameObject go = new GameObject(name);
		if(parent != null){
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The box is width by height in virtual pixels and 1 deep.
	/// </summary>
	static BoxCollider add_box(GameObject go, float width, float height){
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 1f);
		return box;
	}

	/// <summary>
	/// The label sits on its own child at the parent's origin.
	/// </summary>
	static UILabel add_label(GameObject parent, string name){
		return make(name, parent, 0, 0, 0).AddComponent<UILabel>();
	}

	/// <summary>
	/// Templates are flagged isAsset and have no parent. The components that use them copy them
	/// with Instantiate.
	/// </summary>
	static GameObject make_asset(string name){
		GameObject go = new GameObject(name);
		go.isAsset = true;
		return go;
	}

	/// <summary>
	/// Ends the scene that runs, if any, and builds a new one; its Start runs with the first frame.
	/// </summary>
	public static Scene build(){
		PlayerLoop.EndScene();
		Scene s = new Scene();
		GameObject root = make("UI Root", null, 0, 0, 0);

		GameObject main_go = make("Main", root, 0, 0, 0);
		s.main = main_go.AddComponent<Main>();
		s.settings = make("Settings", main_go, 0, 0, 0).AddComponent<Settings>();
		// Settings are filled before any other component gets a reference to them.
		set_settings(s.settings);
		s.main.settings = s.settings;

		s.data = make("Data", main_go, 0, 0, 0).AddComponent<Data>();
		// Data gets both lists as children before Main is given Data.
		s.data.block_base_list = make("Block_base_list", s.data.gameObject, 0, 0, 0).AddComponent<Block_base_list>();
		s.data.block_group_list = make("Block_group_list", s.data.gameObject, 0, 0, 0).AddComponent<Block_group_list>();
		s.main.data = s.data;

		// Save_data, Loader and System_button each receive Main, and Main receives each of them
		// back, so the links go both ways.
		s.main.save_data = make("Save_data", main_go, 0, 0, 0).AddComponent<Save_data>();
		s.main.save_data.main = s.main;
		s.loader = make("Loader", main_go, 0, 0, 0).AddComponent<Loader>();
		s.loader.data = s.data;
		s.loader.main = s.main;
		s.main.loader = s.loader;
		s.system_button = make("System_button", main_go, 0, 0, 0).AddComponent<System_button>();
		s.system_button.main = s.main;
		s.main.system_button = s.system_button;

		GameObject camera_go = make("UI Camera", root, 0, 0, -100);
		s.main.ui = camera_go.AddComponent<Ui>();
		s.main.ui.main = s.main;
		s.main.ui.UI_camera = camera_go.AddComponent<Camera>();

		GameObject audio_go = make("BGM", root, 0, 0, 0);
		audio_go.AddComponent<AudioSource>();
		s.bgm = audio_go.AddComponent<BGM_controller>();
		// Each clip is a new AudioClip with only its name set.
		s.bgm.BGM = new AudioClip();
		s.bgm.BGM.name = "bgm";
		audio_go = make("SE", root, 0, 0, 0);
		audio_go.AddComponent<AudioSource>();
		s.se = audio_go.AddComponent<SE_controller>();
		s.se.click = clip("click");
		s.se.clear = clip("clear");
		s.se.dot = clip("dot");
		s.se.time_out = clip("time_out");

		// The result window is inactive from the start. Program prints its label only while it is
		// active.
		GameObject window_go = make("window_result", root, 0, 380, -5);
		s.result_window = window_go.AddComponent<window_dan_clear_controller>();
		s.result_window.label = add_label(window_go, "label");
		window_go.SetActive(false);

		// Built after the result window and the SE controller because it takes both. Its timer is
		// set later, in build_list.
		s.game_state_manager = make("Game_state_manager", main_go, 0, 0, 0).AddComponent<Game_state_manager>();
		s.game_state_manager.main = s.main;
		s.game_state_manager.result_window = s.result_window;
		s.game_state_manager.se_controller = s.se;
		s.main.game_state_manager = s.game_state_manager;

		s.block_image_list = make("Block_image_list", root, 0, 0, 0).AddComponent<Block_image_list>();
		s.block_image_list.main = s.main;
		s.main.block_image_list = s.block_image_list;
		// Block_image_list copies this template for every cell and block image.
		s.main.block_image_prefab = block_image_prefab();

		// Both buttons sit at y 450 with a 200 by 80 box, one at x -160 and one at x 160. Their
		// labels read "undo" and "restart". UIButtonMessage names the function to call on
		// System_button's object.
		s.button_undo = system_button_object("button_undo", root, -160, "undo_pressed", s.system_button);
		s.button_restart = system_button_object("button_restart", root, 160, "restart_pressed", s.system_button);

		// Order matters. build_list uses main.ui and game_state_manager. build_figure uses
		// ui_controller and save_data, which build_list makes.
		build_list(s, root);
		build_figure(s, root);
		return s;
	}

	static AudioClip clip(string name){
		AudioClip c = new AudioClip();
		c.name = name;
		return c;
	}

	static GameObject system_button_object(string name, GameObject root, float x, string function_name, System_button target){
		GameObject go = make(name, root, x, 450, 0);
		add_box(go, 200, 80);
		add_label(go, "label").text = name.Replace("button_", "");
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target.gameObject;
		message.functionName = function_name;
		return go;
	}

	/// <summary>
	/// The 64 by 64 box matches the 64-unit cell spacing. The count label and the selected mark are
	/// children of the template.
	/// </summary>
	static GameObject block_image_prefab(){
		GameObject go = make_asset("block_image");
		Block_image image = go.AddComponent<Block_image>();
		image.widget = go.AddComponent<UIWidget>();
		image.box = add_box(go, 64, 64);
		image.count_label = add_label(go, "count");
		image.selected_mark = make("selected", go, 0, 0, 0);
		return go;
	}

	// The level list, the rank stage's timer and tutorial, the title and the scrolling panel.
	static void build_list(Scene s, GameObject root){
		// Built first because ui_controller and build_figure both take it.
		s.save_data = make("save_data_controller", root, 0, 0, 0).AddComponent<save_data_controller>();

		// This UILabel also becomes ui_controller.UI_label_large, which Program reads as the
		// timer.
		GameObject timer_go = make("label_timer", root, 0, 500, 0);
		UILabel timer_label = timer_go.AddComponent<UILabel>();
		s.timer = timer_go.AddComponent<time_count_controller>();
		s.game_state_manager.time_count_controller = s.timer;

		// The list scrolls by vertical drag, with a spring power of 10 on y.
		GameObject scroll_go = make("scroll", root, 0, 0, 0);
		s.scroll = scroll_go.AddComponent<custom_scroll>();
		s.scroll.is_draggable = true;
		s.scroll.is_y_draggable = true;
		s.scroll.adjust_spring_power_y = 10;

		// Eight slides, each inactive, under a scale child. The whole window starts inactive, and
		// Program prints slide_no only while it is active.
		GameObject tutorial_go = make("window_tutorial", root, 0, 0, -10);
		add_box(tutorial_go, 640, 1136);
		s.tutorial = tutorial_go.AddComponent<Window_tutorial_controller>();
		s.tutorial.ui = s.main.ui;
		s.tutorial.scale = make("scale", tutorial_go, 0, 0, 0).transform;
		for(int i = 0; i < 8; i++){
			GameObject slide = make("slide " + i, s.tutorial.scale.gameObject, 0, 0, 0);
			slide.SetActive(false);
			s.tutorial.slides.Add(slide);
		}
		tutorial_go.SetActive(false);

		// Five Depth_controller children, each with its own UIWidget, and three animation anchors,
		// all at the title's origin.
		GameObject title_go = make("title", root, 0, 0, 20);
		s.title = title_go.AddComponent<Background_title_controller>();
		s.title.background_depth = depth(title_go, "background");
		s.title.button_mode_normal_depth = depth(title_go, "button_normal");
		s.title.button_mode_dan_depth = depth(title_go, "button_dan");
		s.title.button_mode_normal_label_depth = depth(title_go, "label_normal");
		s.title.button_mode_dan_label_depth = depth(title_go, "label_dan");
		s.title.animation_position_background = make("animation_background", title_go, 0, 0, 0).transform;
		s.title.animation_position_buttons = make("animation_buttons", title_go, 0, 0, 0).transform;
		s.title.animation_position_buttons_label = make("animation_labels", title_go, 0, 0, 0).transform;

		// The clip rectangle is centred at 0, 0 and is 640 by 1136. Re_bound_panel gets the same
		// UIPanel, so its reclip moves this centre and keeps the size.
		GameObject panel_go = make("panel", root, 0, 0, 20);
		s.panel = panel_go.AddComponent<panel_scroll_controller>();
		s.panel.panel = panel_go.AddComponent<UIPanel>();
		s.panel.panel.clipRange = new Vector4(0, 0, 640, 1136);
		s.panel.drag = panel_go.AddComponent<UIDraggablePanel>();
		s.panel.rebound = panel_go.AddComponent<Re_bound_panel>();
		s.panel.rebound.panel = s.panel.panel;

		// timer.ui is set last because ui_controller exists only from here on.
		s.ui_controller = make("UI_controller", root, 0, 0, 0).AddComponent<UI_controller>();
		s.ui_controller.UI_label_large = timer_label;
		s.ui_controller.scroll = s.scroll;
		s.ui_controller.button_select_level_prefab = level_button_prefab();
		s.ui_controller.save_data = s.save_data;
		s.ui_controller.window_tutorial = s.tutorial;
		s.timer.ui = s.ui_controller;
	}

	static Depth_controller depth(GameObject parent, string name){
		GameObject go = make(name, parent, 0, 0, 0);
		Depth_controller d = go.AddComponent<Depth_controller>();
		d.widget = go.AddComponent<UIWidget>();
		return d;
	}

	/// <summary>
	/// The collider is on the background child. That child has its own
	/// button_select_level_controller whose parent is the main one. locked, zero, one, two and
	/// three are empty children for the button to switch.
	/// </summary>
	static GameObject level_button_prefab(){
		GameObject go = make_asset("button_level");
		button_select_level_controller button = go.AddComponent<button_select_level_controller>();
		button.button = go.AddComponent<button_controller>();
		button.background = make("background", go, 0, 0, 0);
		button.box = add_box(button.background, 110, 110);
		button_select_level_controller forward = button.background.AddComponent<button_select_level_controller>();
		forward.parent = button;
		button.uilabel = add_label(go, "label");
		button.label = button.uilabel.gameObject;
		button.locked = make("locked", go, 0, 0, 0);
		button.zero = make("zero", go, 0, 0, 0);
		button.one = make("one", go, 0, 0, 0);
		button.two = make("two", go, 0, 0, 0);
		button.three = make("three", go, 0, 0, 0);
		return go;
	}

	// The one-stroke figure: its data, loader, touch panel and the prefabs of its points and lines.
	static void build_figure(Scene s, GameObject root){
		// The figure data is shared with ui_controller and save_data, which build_list made.
		s.hitofude_data = make("hitofude_data", root, 0, 0, 0).AddComponent<hitofude_data_controller>();
		s.hitofude_data.settings = s.settings;
		s.hitofude_data.se_controller = s.se;
		s.ui_controller.hitofude_data = s.hitofude_data;
		s.save_data.hitofude_data = s.hitofude_data;

		// touch_position holds touch_scale, which holds the lines at z -2 and the points at z -3.
		// UI_controller.button_touch_panel_pinched moves the first and scales the second. Points
		// keep local positions in figure units, and a touch is tested against those.
		GameObject touch_position = make("touch_position", root, 0, 0, 0);
		GameObject touch_scale = make("touch_scale", touch_position, 0, 0, 0);
		s.hitofude_data.lines_parent = make("lines", touch_scale, 0, 0, -2);
		s.hitofude_data.points_parent = make("points", touch_scale, 0, 0, -3);
		s.hitofude_data.point_prefab = point_prefab(true);
		s.hitofude_data.line_prefab = line_prefab();

		s.hitofude_loader = make("hitofude_data_loader", root, 0, 0, 0).AddComponent<hitofude_data_loader>();
		s.hitofude_loader.hitofude_data = s.hitofude_data;
		make("touch_controller", root, 0, 0, 0).AddComponent<touch_controller>().hitofude_data = s.hitofude_data;

		GameObject panel_go = make("touch_panel", root, 0, 0, 10);
		s.touch_panel = panel_go.AddComponent<button_touch_panel_controller>();
		s.touch_panel.ui = s.ui_controller;
		s.touch_panel.box = add_box(panel_go, 1, 1);
		s.touch_panel.touch_position = touch_position.transform;
		s.touch_panel.touch_scale = touch_scale.transform;
		// The pinch point is a copy of a point template built without a collider. It is parented
		// under touch_scale and starts inactive.
		GameObject pinch_go = (GameObject)Object.Instantiate(point_prefab(false));
		pinch_go.name = "pinch_point";
		pinch_go.transform.parent = touch_scale.transform;
		pinch_go.SetActive(false);
		s.touch_panel.pinch_point = pinch_go.GetComponent<hitofude_point_parent_controller>();
		s.ui_controller.touch_panel = s.touch_panel;
	}

	/// <summary>
	/// The outer object carries the parent controller that points at the inner point. With
	/// with_collider false, box is left unset.
	/// </summary>
	static GameObject point_prefab(bool with_collider){
		GameObject go = make_asset("point");
		GameObject point_go = make("point", go, 0, 0, 0);
		hitofude_point_controller point = point_go.AddComponent<hitofude_point_controller>();
		point.widget = point_go.AddComponent<UIWidget>();
		if(with_collider){
			point.box = add_box(point_go, 1, 1);
		}
		go.AddComponent<hitofude_point_parent_controller>().point = point;
		return go;
	}

	/// <summary>
	/// Same two-level shape as a point: the outer parent controller refers to the inner line.
	/// </summary>
	static GameObject line_prefab(){
		GameObject go = make_asset("line");
		GameObject line_go = make("line", go, 0, 0, 0);
		hitofude_line_controller line = line_go.AddComponent<hitofude_line_controller>();
		line.widget = line_go.AddComponent<UIWidget>();
		go.AddComponent<hitofude_line_parent_controller>().line = line;
		return go;
	}

	/// <summary>
	/// The inspector's values of the scene's one Settings.
	/// </summary>
	static void set_settings(Settings s){
		// max_level 30 and max_dan 5 make UI_controller.Start add 35 buttons. The 20-pixel limit
		// is how far Block_image lets a press move and still count as a tap. A
		// point_collider_diameter of 60 gives a touch radius of 30. With four block colours, group
		// 5 takes index 5 % 4 = 1.
		s.max_level = 30;
		s.max_dan = 5;
		s.dan_unlock_level = 10;
		s.dan_list = new string[]{"1st dan", "2nd dan", "3rd dan", "4th dan", "5th dan"};
		s.dan_range_min = new int[]{0, 0, 0, 0, 0};
		s.dan_range_max = new int[]{0, 0, 0, 0, 0};
		s.button_select_level_click_detection_limit_time = 0.5f;
		s.button_select_level_click_detection_limit_pixel = 20f;
		s.line_width = 8;
		s.point_diameter = 40;
		s.point_collider_diameter = 60;
		s.max_touch_scale = 3f;
		s.reposition_aftar_pinch = true;
		s.move_by_drag = true;
		s.border_ratio = 0.2f;
		s.move_speed_pixel_in_second = 1000f;
		s.block_color = new List<Color>{new Color(0.9f, 0.7f, 0.2f), new Color(0.5f, 0.8f, 0.3f), new Color(0.6f, 0.4f, 0.9f), new Color(0.9f, 0.5f, 0.6f)};
		s.base_color = new Color(0.3f, 0.3f, 0.3f);
		s.white = new Color(1f, 1f, 1f);
		s.red = new Color(0.9f, 0.2f, 0.2f);
		s.blue = new Color(0.2f, 0.4f, 0.9f);
		s.button_unavailable = new Color(0.6f, 0.6f, 0.6f);
		s.button_unavailable_label = new Color(0.8f, 0.8f, 0.8f);
		s.point_unavailable = new Color(0.7f, 0.7f, 0.7f);
	}
}
