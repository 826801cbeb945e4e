/*
 * Checks the level select list and what a tap on it starts. button() finds a button by index, five
 * to a row, so index 29 is row 5, column 4, and indices 30 to 34 are the rank buttons. Other tests
 * run a rank's countdown to a time out or a clear. They also check the title's depth swaps, the
 * panel reset, and save_data_controller's states and waits.
 */
using ESCAPE.SYSTEM;
using ESCAPE.UI;
using UnityEngine;
using Xunit;

public class Level_list_tests {

	static button_select_level_controller button(Scene scene, int index){
		return scene.scroll.children[index / 5][index % 5].GetComponent<button_select_level_controller>();
	}

	[Fact]
	public void the_list_holds_each_level_and_rank_with_its_saved_state(){
		PlayerPrefs.DeleteAll();
		// A stored 4 for level 3 is expected to show as Three, and a stored 2 for rank 1 as One.
		// Level 1, with nothing stored, shows Locked.
		PlayerPrefs.SetInt("level_3", 4);
		PlayerPrefs.SetInt("dan_1", 2);
		Scene scene = Scene.build();
		Host.frame();
		Assert.Equal(7, scene.scroll.children.Count);
		Assert.Equal("1", button(scene, 0).uilabel.text);
		Assert.Equal(button_select_level_controller.level_state.Zero, button(scene, 0).state);
		Assert.Equal(button_select_level_controller.level_state.Locked, button(scene, 1).state);
		Assert.True(button(scene, 1).locked.activeSelf);
		Assert.Equal(button_select_level_controller.level_state.Three, button(scene, 3).state);
		Assert.True(button(scene, 3).three.activeSelf);
		Assert.False(button(scene, 3).locked.activeSelf);
		Assert.Equal("30", button(scene, 29).uilabel.text);
		Assert.Equal("1st dan", button(scene, 30).uilabel.text);
		Assert.True(button(scene, 30).is_dan);
		Assert.Equal(button_select_level_controller.level_state.One, button(scene, 31).state);
		Assert.True(button(scene, 34).box.enabled);
		// Relabelled for a locked level, a button shows the lock.
		button(scene, 3).change_label(1, "2", button_select_level_controller.level_state.Locked, false);
		button(scene, 3).show_button();
		Assert.True(button(scene, 3).locked.activeSelf);
		Assert.False(button(scene, 3).three.activeSelf);
	}

	[Fact]
	public void a_quick_tap_on_an_unlocked_level_starts_it(){
		Scene scene = Play.start();
		// Locked, held too long, or moved too far: nothing starts.
		Host.tap(200, 836);
		Host.move(80, 836, 80, 836, 0, 20);
		Host.move(80, 836, 80, 866, 1, 0);
		Host.wait(1);
		// None of the three gestures starts a level: the list stays up, no blocks load and no
		// sound plays.
		Assert.True(scene.scroll.gameObject.activeSelf);
		Assert.Empty(scene.block_image_list.block_image_list);
		Assert.Empty(scene.se.audio.oneShots);

		scene = Play.start();
		Host.tap(80, 836);
		Assert.False(scene.scroll.gameObject.activeSelf);
		// A quick tap on button 0 hides the list, loads 86 block images, enters play with a
		// 'click' sound and shows no tutorial.
		Assert.Equal(86, scene.block_image_list.block_image_list.Count);
		Assert.Equal(Const.Data.Game_state.play, scene.game_state_manager.game_state);
		Assert.Equal("click", scene.se.audio.oneShots[0].name);
		Assert.False(scene.tutorial.gameObject.activeSelf);

		// A root button with a collider of its own starts its level too.
		scene = Play.start();
		// With the button's own box turned off, the tap must reach the added 110 by 110
		// BoxCollider instead.
		button(scene, 0).box.enabled = false;
		button(scene, 0).gameObject.AddComponent<BoxCollider>().size = new Vector3(110, 110, 1);
		Host.tap(80, 836);
		Assert.Equal(Const.Data.Game_state.play, scene.game_state_manager.game_state);
	}

	// Rank 1 started from the list, on level 1 with 3 seconds.
	static Scene start_rank_1(){
		Scene scene = Play.start();
		// Pinning rank 0's range to 0..0 leaves dan_to_level a single choice. The rank then always
		// opens the same board, which the swipes in the clear test solve.
		scene.settings.dan_range_min[0] = 0;
		scene.settings.dan_range_max[0] = 0;
		scene.settings.dan_stage_remaining_time_in_seconds = 3;
		Host.tap(80, 116);
		return scene;
	}

	[Fact]
	public void a_rank_opens_slide_6_and_its_countdown_runs_out(){
		Scene scene = start_rank_1();
		Assert.Equal(86, scene.block_image_list.block_image_list.Count);
		Assert.True(scene.tutorial.gameObject.activeSelf);
		Assert.Equal(6, scene.tutorial.slide_no);
		Assert.True(scene.tutorial.slides[6].activeSelf);
		Host.tap(320, 568);
		Assert.False(scene.tutorial.gameObject.activeSelf);
		// At 1.5 s into the 3-second limit the label shows 00:01. Two seconds later it reads
		// 00:00, the game times out and the last sound is 'time_out'.
		Host.wait(1.5f);
		Assert.Equal("00:01", scene.ui_controller.UI_label_large.text);
		Host.wait(2);
		Assert.Equal("00:00", scene.ui_controller.UI_label_large.text);
		Assert.Equal(Const.Data.Game_state.time_out, scene.game_state_manager.game_state);
		Assert.Equal("Time Out", scene.result_window.label.text);
		Assert.Equal("time_out", scene.se.audio.oneShots[scene.se.audio.oneShots.Count - 1].name);
	}

	[Fact]
	public void a_rank_cleared_in_time_keeps_its_clear_and_the_time_left(){
		Scene scene = start_rank_1();
		Host.tap(320, 568);
		Host.swipe(288, 376, 230, 376);
		Host.swipe(224, 376, 170, 376);
		Host.swipe(160, 376, 160, 310);
		Host.swipe(160, 312, 160, 250);
		Assert.Equal(Const.Data.Game_state.game_claer, scene.game_state_manager.game_state);
		string left = scene.ui_controller.UI_label_large.text;
		// The four swipes clear the board with 00:02 still showing. Four seconds later the label
		// is unchanged, so the clock stops at the clear.
		Assert.Equal("00:02", left);
		Host.wait(4);
		Assert.Equal(Const.Data.Game_state.game_claer, scene.game_state_manager.game_state);
		Assert.Equal("Cleard!", scene.result_window.label.text);
		Assert.Equal(left, scene.ui_controller.UI_label_large.text);
	}

	[Fact]
	public void the_title_changes_its_depths_and_layers(){
		Scene scene = Play.start();
		Background_title_controller title = scene.title;
		title.gameObject.layer = 5;
		// change_layer_front gives the title widgets depths 3, 4 and 5 and the title object's own
		// layer. change_layer_back uses depths 0, 1 and 2, so front is back plus 3.
		title.change_layer_front();
		Assert.Equal(3, title.background_depth.widget.depth);
		Assert.Equal(4, title.button_mode_dan_depth.widget.depth);
		Assert.Equal(5, title.button_mode_normal_label_depth.widget.depth);
		Assert.Equal(5, title.button_mode_normal_depth.gameObject.layer);
		title.gameObject.layer = 2;
		title.change_layer_back();
		Assert.Equal(0, title.background_depth.widget.depth);
		Assert.Equal(1, title.button_mode_normal_depth.widget.depth);
		Assert.Equal(2, title.button_mode_dan_label_depth.widget.depth);
		Assert.Equal(2, title.button_mode_dan_label_depth.gameObject.layer);
	}

	[Fact]
	public void the_panel_goes_back_to_0_with_its_clip_and_refreshes(){
		Scene scene = Play.start();
		panel_scroll_controller panel = scene.panel;
		panel.transform.localPosition = new Vector3(10, 200, 20);
		panel.reposition();
		// reposition zeroes only y, keeping x and z. It also sets the clip to (-x, 0) with the 640
		// by 1136 screen size.
		Assert.Equal(new Vector3(10, 0, 20), panel.transform.localPosition);
		Vector4 clip = panel.panel.clipRange;
		Assert.Equal(-10f, clip.x);
		Assert.Equal(0f, clip.y);
		Assert.Equal(640f, clip.z);
		Assert.Equal(1136f, clip.w);
		panel.refresh();
		Assert.Equal(2, panel.drag.pressCount);
		Assert.False(panel.drag.isPressed);
	}

	[Fact]
	public void save_data_controller_keeps_the_list_states_and_waits(){
		Scene scene = Play.start();
		save_data_controller save = scene.save_data;
		save.set_select_level_data(4, button_select_level_controller.level_state.Two);
		save.set_select_level_data(4, button_select_level_controller.level_state.One);
		Assert.Equal(button_select_level_controller.level_state.Two, save.get_select_level_data(4));
		scene.settings.max_level = 10;
		save.set_select_level_data(5, button_select_level_controller.level_state.Three);
		save.set_select_level_data(6, button_select_level_controller.level_state.Three);
		// With 10 levels, 30 stars are possible. Two, Three and Three give 8, and 8/30 is 26.7%.
		Assert.Equal("★26.7%", save.get_level_progress());
		save.set_select_dan_data(2, button_select_level_controller.level_state.One);
		// Ranks count from 0, so rank 2 reads as 3rd dan.
		Assert.Equal("3rd dan", save.get_dan_progress());
		PlayerPrefs.SetString("hint", (save.get_unix_time_now() - 1800).ToString());
		// The hint wait is 7200 s, so a hint used 1800 s ago leaves 5400 s, with two seconds'
		// slack for the clock.
		Assert.InRange(save.remaining_time_hint(), 5398, 5400);
		PlayerPrefs.SetString("answer", (save.get_unix_time_now() - 90000).ToString());
		Assert.Equal(0, save.remaining_time_answer());
		Assert.False(PlayerPrefs.HasKey("answer"));
		Assert.False(save.has_tutorial_shown(1, false));
		Assert.True(save.has_tutorial_shown(1, false));
		Assert.False(save.is_dan_ready());
		save.set_dan_ready();
		Assert.True(save.is_dan_ready());
	}
}
