/*
 * Checks the game's supporting scripts one at a time, each test building a scene with Play.start
 * or Scene.build and driving it with Host taps, drags, waits and frames. Covered are sound muting,
 * mouse scaling and ray casts, the scrolling level list with its inertia and spring, the countdown
 * timer, the result, hint and tutorial windows, screen-size layout helpers and Const.Data
 * conversions. Where a script only prints, printed captures standard error so its output can be
 * checked.
 */
using System.Collections.Generic;
using System.IO;
using ESCAPE.SYSTEM;
using ESCAPE.UI;
using UnityEngine;
using Xunit;

public class Finished_parts_tests {

	static GameObject make(string name, float x, float y, float z){
		GameObject go = new GameObject(name);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Swaps Console.Error for a StringWriter while the action runs and puts the old writer back in
	/// finally, so a throwing action can't leave later output captured.
	/// </summary>
	static string printed(System.Action action){
		TextWriter error = System.Console.Error;
		StringWriter writer = new StringWriter();
		System.Console.SetError(writer);
		try{
			action();
		}finally{
			System.Console.SetError(error);
		}
		return writer.ToString();
	}

	[Fact]
	public void bgm_plays_and_mutes_and_se_plays_its_clip_once(){
		Scene scene = Play.start();
		AudioSource bgm = scene.bgm.audio;
		// Starting the scene starts the BGM clip; switch_mute stops playback and a second call
		// starts it again.
		Assert.True(bgm.isPlaying);
		Assert.Same(scene.bgm.BGM, bgm.clip);
		scene.bgm.switch_mute();
		Assert.False(bgm.isPlaying);
		scene.bgm.switch_mute();
		Assert.True(bgm.isPlaying);

		// An SE plays as one one-shot of its clip; once SE is muted, play_audio adds nothing.
		scene.se.play_audio(SE_controller.SE_list.dot);
		Assert.Equal(new List<AudioClip>{scene.se.dot}, scene.se.audio.oneShots);
		scene.se.switch_mute();
		scene.se.play_audio(SE_controller.SE_list.click);
		Assert.Single(scene.se.audio.oneShots);

		// A fresh scene with bgm.mute set before its first frame never starts the music.
		scene = Scene.build();
		scene.bgm.mute = true;
		Host.frame();
		Assert.False(scene.bgm.audio.isPlaying);
	}

	[Fact]
	public void main_scales_the_mouse_and_reports_the_collider_it_hits(){
		Play.start();
		// At 1280 pixels wide each pixel is 640/1280 = 0.5 unit, so (300, 500) becomes (150, 250).
		Screen.width = 1280;
		Input.mousePosition = new Vector3(300, 500, 0);
		Assert.Equal(new Vector3(150, 250, 0), Main.get_mouse_position());
		// Width goes back to 640 so the tap maps as in the other tests; the logged line names the
		// collider the ray hit.
		Screen.width = 640;
		string text = printed(() => Host.tap(160, 1018));
		Assert.Contains("raycasting... clicked:button_undo", text);
	}

	[Fact]
	public void custom_scroll_lays_out_rows_and_shows_eight(){
		Play.start();
		custom_scroll scroll = make("scroll", 0, 0, 0).AddComponent<custom_scroll>();
		List<GameObject> objects = new List<GameObject>();
		// Fifty objects fill ten rows of five spaced 120 apart from (-240, 268): object 4 ends row
		// 0 at x 240 and object 6, row 1 column 1, sits at (-120, 148); only the first eight rows
		// are shown.
		for(int i = 0; i < 50; i++){
			objects.Add(new GameObject());
			scroll.add_gameobject(objects[i]);
		}
		Assert.Equal(10, scroll.children.Count);
		Assert.Equal(new Vector3(-240, 268, 0), objects[0].transform.localPosition);
		Assert.Equal(new Vector3(-120, 148, 0), objects[6].transform.localPosition);
		Assert.Equal(new Vector3(240, 268, 0), objects[4].transform.localPosition);
		Assert.True(scroll.children_line_gameobject_list[7].activeSelf);
		Assert.False(scroll.children_line_gameobject_list[8].activeSelf);
	}

	[Fact]
	public void the_list_follows_a_drag_then_inertia_and_the_spring_settle_it(){
		Scene scene = Scene.build();
		scene.settings.max_level = 45;
		Host.frame();
		custom_scroll scroll = scene.scroll;
		// A 120-pixel upward move at 640 wide shifts the list 120 units, and after release inertia
		// carries it further.
		Host.move(320, 596, 320, 716, 10, 0);
		Assert.False(scene.tutorial.gameObject.activeSelf);
		Assert.Null(scene.data.block_base_list.get_block_base(0, 0));
		float released = 120f;
		Host.wait(1);
		Assert.True(scroll.transform.localPosition.y > released);
		// Past the top, the spring brings it back to 0.
		Host.drag(320, 836, 320, 200);
		Host.wait(2);
		Assert.Equal(0f, scroll.transform.localPosition.y);
		Assert.True(scroll.children_line_gameobject_list[0].activeSelf);
		Assert.False(scroll.children_line_gameobject_list[8].activeSelf);
		// A 240-unit drag rests at 240, two rows of 120, so shown_line_pointer is 2 and rows 2 to
		// 9 are the ones shown.
		Host.drag(320, 596, 320, 836);
		Host.wait(1);
		Assert.Equal(240f, scroll.transform.localPosition.y);
		Assert.Equal(2, scroll.shown_line_pointer);
		Assert.False(scroll.children_line_gameobject_list[1].activeSelf);
		Assert.True(scroll.children_line_gameobject_list[9].activeSelf);
		// Past the bottom, back to the last rows.
		Host.drag(320, 200, 320, 1100);
		Host.drag(320, 200, 320, 1100);
		Host.wait(3);
		// The lowest rest is the list length less the window: 10 rows of 120 is 1200, minus 496
		// gives 704.
		Assert.Equal(10 * 120f - 496f, scroll.transform.localPosition.y);
	}

	[Fact]
	public void a_list_shorter_than_its_window_flicked_past_the_end_settles_at_its_last_position(){
		Scene scene = Play.start();
		custom_scroll scroll = scene.scroll;
		// This list has 7 rows, so flicked past the end it rests at 7*120 - 496 = 344; 344 over
		// 120 floors to pointer 2, and rows 2 to 6 stay shown.
		Host.drag(320, 500, 320, 700);
		Host.wait(2);
		Host.swipe(320, 556, 320, 956);
		Host.wait(4);
		Assert.Equal(7 * 120f - 496f, scroll.transform.localPosition.y);
		Assert.Equal(2, scroll.shown_line_pointer);
		for(int i = 2; i < 7; i++){
			Assert.True(scroll.children_line_gameobject_list[i].activeSelf);
		}
	}

	[Fact]
	public void the_timer_counts_down_in_minutes_and_seconds_and_pauses(){
		Scene scene = Play.start();
		UILabel label = scene.ui_controller.UI_label_large;
		// 125.7 s shows as 02:05 with the fraction dropped; ten seconds later 115.7 s shows 01:55.
		scene.timer.start_count(125.7f);
		Host.frame();
		Assert.Equal("02:05", label.text);
		Host.wait(10);
		Assert.Equal("01:55", label.text);
		// While paused, waiting changes nothing; after resuming, one more second reads 01:54.
		scene.timer.pause_count();
		Host.wait(5);
		Assert.Equal("01:55", label.text);
		scene.timer.resume_count();
		Host.wait(1);
		Assert.Equal("01:54", label.text);
	}

	[Fact]
	public void the_result_and_hint_windows_show_what_they_are_given(){
		Scene scene = Play.start();
		window_dan_clear_controller window = scene.result_window;
		// Each animation state sets its own label, a string sets the label directly, and wait_end
		// hides the window.
		window.show_window(window_dan_clear_controller.animation_state.game_over);
		Assert.Equal("Game Over", window.label.text);
		Assert.True(window.gameObject.activeSelf);
		window.show_window(window_dan_clear_controller.animation_state.time_out);
		Assert.Equal("Time Out", window.label.text);
		window.show_window(window_dan_clear_controller.animation_state.cleared);
		Assert.Equal("Cleard!", window.label.text);
		window.show_window("Level 3");
		Assert.Equal("Level 3", window.label.text);
		window.wait_end();
		Assert.False(window.gameObject.activeSelf);

		GameObject hint_go = make("window_hint", 0, 0, 0);
		hint_go.SetActive(false);
		window_hint_controller hint = hint_go.AddComponent<window_hint_controller>();
		hint.ui = scene.ui_controller;
		hint.yes_fore = hint_go.AddComponent<UIWidget>();
		hint.yes_label = make("yes_label", 0, 0, 0).AddComponent<UIWidget>();
		hint.remaining_time = make("time", 0, 0, 0).AddComponent<UILabel>();
		hint.box = hint_go.AddComponent<BoxCollider>();
		// Runs twice to show that every activation, not just the first, resets the hint button:
		// unavailable, collider off, time text empty and both colours greyed.
		for(int i = 0; i < 2; i++){
			hint.is_button_available = true;
			hint.box.enabled = true;
			hint.remaining_time.text = "01:00:00";
			hint_go.SetActive(true);
			Assert.False(hint.is_button_available);
			Assert.False(hint.box.enabled);
			Assert.Equal("", hint.remaining_time.text);
			Assert.Equal(scene.settings.button_unavailable, hint.yes_fore.color);
			Assert.Equal(scene.settings.button_unavailable_label, hint.yes_label.color);
			hint_go.SetActive(false);
		}
	}

	[Fact]
	public void the_tutorial_closes_on_a_click_and_slide_6_starts_the_countdown(){
		Scene scene = Play.start();
		Window_tutorial_controller tutorial = scene.tutorial;
		tutorial.gameObject.SetActive(true);
		// A click closes the tutorial from slide 3 and hides that slide; from slide 7 it stays
		// open.
		tutorial.show(3);
		Assert.True(tutorial.slides[3].activeSelf);
		Host.tap(320, 568);
		Assert.False(tutorial.gameObject.activeSelf);
		Assert.False(tutorial.slides[3].activeSelf);

		tutorial.gameObject.SetActive(true);
		tutorial.show(7);
		Host.tap(320, 568);
		Assert.True(tutorial.gameObject.activeSelf);

		// Closing from slide 6 starts the timer, which one frame later reads 04:59, five minutes
		// less that frame's time.
		tutorial.show(6);
		Host.tap(320, 568);
		Assert.False(tutorial.gameObject.activeSelf);
		Assert.True(scene.timer.is_counting);
		Host.frame();
		Assert.Equal("04:59", scene.ui_controller.UI_label_large.text);

		// On a 768 by 1024 screen the tutorial is scaled to 0.66 and moved down by 50.
		Screen.width = 768;
		Screen.height = 1024;
		scene = Scene.build();
		Host.frame();
		scene.tutorial.gameObject.SetActive(true);
		Host.frame();
		Assert.Equal(new Vector3(0.66f, 0.66f, 1f), scene.tutorial.scale.localScale);
		Assert.Equal(-50f, scene.tutorial.scale.localPosition.y);
	}

	[Fact]
	public void layout_helpers_follow_the_screen(){
		Screen.width = 768;
		Screen.height = 1024;
		// PlayerPrefs are wiped so no value saved by another test changes this scene.
		PlayerPrefs.DeleteAll();
		Scene scene = Scene.build();
		GameObject stars = make("stars", 5, 5, 3);
		stars.AddComponent<ngui_screen_adjust>().type = ngui_screen_adjust.object_type.result_stars;
		GameObject scaled = make("scaled", 0, 0, 0);
		scaled.transform.localScale = new Vector3(2, 1, 1);
		scaled.AddComponent<ngui_scale>();
		image_switcher_size switcher = make("switcher", 0, 0, 0).AddComponent<image_switcher_size>();
		switcher.main = scene.main;
		switcher.iphone = make("iphone", 0, 0, 0);
		switcher.ipad = make("ipad", 0, 0, 0);
		color_controller colour = make("colour", 0, 0, 0).AddComponent<color_controller>();
		colour.uiwidget = colour.gameObject.AddComponent<UIWidget>();
		colour.color = color_controller.color_type.button_unavailable_label;
		Host.frame();
		// On 768 by 1024 the result stars move to (0, 160), keeping their z of 3, and shrink to
		// 0.7; ngui_scale multiplies x and y by 1.2 (2 to 2.4, 1 to 1.2) and leaves z; the ipad
		// object is shown; color_controller paints its widget with button_unavailable_label.
		Assert.Equal(new Vector3(0, 160, 3), stars.transform.localPosition);
		Assert.Equal(new Vector3(0.7f, 0.7f, 1), stars.transform.localScale);
		Assert.Equal(new Vector3(2.4f, 1.2f, 1), scaled.transform.localScale);
		Assert.True(switcher.ipad.activeSelf);
		Assert.False(switcher.iphone.activeSelf);
		Assert.Equal(scene.settings.button_unavailable_label, colour.uiwidget.color);

		scene = Play.start();
		stars = make("stars", 0, 0, 0);
		stars.AddComponent<ngui_screen_adjust>().type = ngui_screen_adjust.object_type.result_stars;
		switcher = make("switcher", 0, 0, 0).AddComponent<image_switcher_size>();
		switcher.main = scene.main;
		switcher.iphone = make("iphone", 0, 0, 0);
		switcher.ipad = make("ipad", 0, 0, 0);
		Host.frame();
		// On Play.start's screen the stars sit at (0, 70) unscaled and the iphone object is shown.
		Assert.Equal(new Vector3(0, 70, 0), stars.transform.localPosition);
		Assert.Equal(Vector3.one, stars.transform.localScale);
		Assert.True(switcher.iphone.activeSelf);
		Assert.False(switcher.ipad.activeSelf);
	}

	[Fact]
	public void small_scripts_do_their_one_thing(){
		Play.start();
		GameObject reference = make("reference", 10, 20, 0);
		GameObject anchored = make("anchored", 0, 0, 0);
		anchored.SetActive(false);
		// On activation fake_anchor copies the reference's position and destroys the reference, so
		// a second activation leaves the position alone.
		anchored.AddComponent<fake_anchor>().ref_anchor = reference;
		anchored.SetActive(true);
		Assert.Equal(new Vector3(10, 20, 0), anchored.transform.localPosition);
		Assert.True(reference == null);
		anchored.transform.localPosition = new Vector3(0, 0, 0);
		anchored.SetActive(false);
		anchored.SetActive(true);
		Assert.Equal(new Vector3(0, 0, 0), anchored.transform.localPosition);

		comment_switcher comments = make("comments", 0, 0, 0).AddComponent<comment_switcher>();
		for(int i = 0; i < 3; i++){
			comments.comments.Add(make("comment " + i, 0, 0, 0));
		}
		// With three comments, show(7) shows only index 1, which matches 7 mod 3.
		comments.show(7);
		Assert.False(comments.comments[0].activeSelf);
		Assert.True(comments.comments[1].activeSelf);
		Assert.False(comments.comments[2].activeSelf);

		ngui_animation animation = make("animation", 0, 0, 0).AddComponent<ngui_animation>();
		for(int i = 0; i < 3; i++){
			animation.animation_sprites.Add(new Texture());
		}
		// get_next_sprite steps on from the first sprite and stays on the last; get_first_sprite
		// returns index 0.
		Assert.Same(animation.animation_sprites[1], animation.get_next_sprite());
		Assert.Same(animation.animation_sprites[2], animation.get_next_sprite());
		Assert.Same(animation.animation_sprites[2], animation.get_next_sprite());
		Assert.Same(animation.animation_sprites[0], animation.get_first_sprite());

		GameObject background = make("background", 0, -300, -50);
		background.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		background.AddComponent<background_panel_controller>();
		// A 50-pixel move over the background collider makes background_panel_controller print a
		// line starting with 50.
		string text = printed(() => Host.move(320, 268, 370, 268, 1, 0));
		Assert.Contains("\n50", "\n" + text.Replace("\r", ""));

		GameObject line = make("line", 5, 5, 2);
		// From (1,1) to (4,5) the line is 5 long: it is placed at the start point with its own z
		// of 2, stretched to twice that length, 10, and turned atan2(4, 3), about 53.13 degrees,
		// about z, so z = sin(26.57°) = 0.4472 and w = cos(26.57°) = 0.8944.
		hitofude_draw_controller.draw_line(line, new Vector3(1, 1, 7), new Vector3(4, 5, 9));
		Assert.Equal(new Vector3(1, 1, 2), line.transform.localPosition);
		Assert.Equal(10f, line.transform.localScale.x);
		Quaternion turn = line.transform.localRotation;
		Assert.Equal(0.4472f, turn.z, 3);
		Assert.Equal(0.8944f, turn.w, 3);
	}

	[Fact]
	public void const_data_converts_directions_and_results(){
		// With a threshold of 20 only a part over 20 picks a direction: (15, 10) gives none, and
		// (25, -25), equal on both axes, gives down, so ties go to the vertical.
		Assert.Equal(Const.Data.Block_direction.right, Const.Data.vector3_to_direction(new Vector3(30, 10, 0), 20));
		Assert.Equal(Const.Data.Block_direction.none, Const.Data.vector3_to_direction(new Vector3(15, 10, 0), 20));
		Assert.Equal(Const.Data.Block_direction.left, Const.Data.vector3_to_direction(new Vector3(-30, 5, 0), 20));
		Assert.Equal(Const.Data.Block_direction.down, Const.Data.vector3_to_direction(new Vector3(25, -25, 0), 20));
		Assert.Equal(Const.Data.Block_direction.up, Const.Data.vector3_to_direction(new Vector3(0, 21, 0), 20));
		Assert.Equal(Const.Data.Block_direction.left, Const.Data.get_opposite_direction(Const.Data.Block_direction.right));
		Assert.Equal(Const.Data.Block_direction.up, Const.Data.get_opposite_direction(Const.Data.Block_direction.down));
		Assert.Equal(Const.Data.Block_direction.none, Const.Data.get_opposite_direction(Const.Data.Block_direction.none));
		// Indices 0 to 3 round-trip; 4 is outside and gives none.
		for(int i = 0; i < 4; i++){
			Assert.Equal(i, Const.Data.direction_to_int(Const.Data.int_to_direction(i)));
		}
		Assert.Equal(Const.Data.Block_direction.none, Const.Data.int_to_direction(4));
		// Results map to stars: perfect to three, fantastic to two, good to one.
		Assert.Equal(Const.Ui.Level_state.Three, Const.Data.result_to_level_state(Const.Data.Game_result.perfect));
		Assert.Equal(Const.Ui.Level_state.Two, Const.Data.result_to_level_state(Const.Data.Game_result.fantastic));
		Assert.Equal(Const.Ui.Level_state.One, Const.Data.result_to_level_state(Const.Data.Game_result.good));
	}
}
