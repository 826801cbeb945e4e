/*
 * Drives the escape puzzle end to end through the Play and Host helpers: most tests build board 0
 * with Play.board(), feed swipes and taps as screen pixels, then read back cell types, group
 * cells, game state, window labels and block image positions. Play.x and Play.y turn board columns
 * and rows into pixels, so the tests speak in board coordinates. The bounds and image positions
 * asserted in the first test show board 0 as eight columns by ten rows of 64-unit cells.
 */
using System.Collections.Generic;
using ESCAPE.DATA;
using ESCAPE.SYSTEM;
using ESCAPE.UI;
using UnityEngine;
using Xunit;

public class Escape_board_tests {

	/// <summary>
	/// Looks a group up by its number in the loaded board's group list.
	/// </summary>
	static Block_group group(Scene scene, int no){
		return scene.data.block_group_list.get_block_group(no);
	}

	/// <summary>
	/// Reports a group's place as the cell under its first block only, so for group 0, which has
	/// two blocks, it follows just that block.
	/// </summary>
	static Vector2 at(Block_group group){
		Block_base cell = group.block_list[0].current_block_base;
		return new Vector2(cell.position_x, cell.position_y);
	}

	/// <summary>
	/// Converts both ends from board columns and rows to screen pixels, so a column of -1 aims off
	/// the left edge of the board.
	/// </summary>
	static void swipe(int column, int row, int to_column, int to_row){
		Host.swipe(Play.x(column), Play.y(row), Play.x(to_column), Play.y(to_row));
	}

	[Fact]
	public void loading_board_0_builds_its_cells_groups_bounds_and_images(){
		Scene scene = Play.board();
		Block_base_list cells = scene.data.block_base_list;
		Assert.Equal(Const.Data.Block_base_type.wall, cells.get_block_base(0, 0).block_base_type);
		Assert.Equal(Const.Data.Block_base_type.locked_gate, cells.get_block_base(3, 0).block_base_type);
		Assert.Equal(Const.Data.Block_base_state.gate_closed, cells.get_block_base(3, 0).block_base_state);
		Assert.Equal(Const.Data.Block_base_type.lock_base, cells.get_block_base(5, 4).block_base_type);
		Assert.Equal(Const.Data.Block_base_type.gate, cells.get_block_base(1, 9).block_base_type);
		Assert.Equal(new Vector2(3, 7), at(scene.data.block_group_list.human));
		Assert.Equal(2, group(scene, 0).block_list.Count);
		Assert.Equal(Const.Data.Block_group_type.killer, group(scene, 1).block_group_type);
		Assert.Equal(Const.Data.Block_group_type.number, group(scene, 2).block_group_type);
		Assert.Equal(1, group(scene, 2).current_count);
		Assert.Equal(Const.Data.Block_group_type.key, group(scene, 3).block_group_type);

		// Cell (0,0) sits at (-224, 256), so columns grow right and rows grow down in 64-unit
		// steps: 224 is three and a half cells, 256 is four rows above the centre and 384 six
		// below, giving ten rows of eight cells.
		Assert.Equal(224f, cells.block_base_center_x);
		Assert.Equal(256f, cells.block_base_center_y);
		Assert.Equal(256f, cells.center_to_top_length);
		Assert.Equal(384f, cells.center_to_bottom_length);

		// 80 cell images plus one image for each of the 6 blocks.
		Assert.Equal(80 + 6, scene.block_image_list.block_image_list.Count);
		Block_image human_image = scene.data.block_group_list.human.block_list[0].current_block_image;
		// The human at column 3, row 7 gives x = 3*64 - 224 = -32 and y = 256 - 7*64 = -192; z is
		// -1 against 0 for cells, so the block lies in front of them.
		Assert.Equal(new Vector3(-32, -192, -1), human_image.transform.localPosition);
		Assert.Equal(new Vector3(-224, 256, 0), cells.get_block_base(0, 0).current_block_image.transform.localPosition);
		Assert.Equal("1", group(scene, 2).block_list[0].current_block_image.count_label.text);
	}

	[Fact]
	public void loading_again_replaces_the_board(){
		Scene scene = Play.board();
		Block_base old_cell = scene.data.block_base_list.get_block_base(1, 1);
		Block_image old_image = old_cell.current_block_image;
		Block old_block = scene.data.block_group_list.human.block_list[0];
		Block_image old_block_image = old_block.current_block_image;
		scene.loader.load_data(0);
		// Unity-style equality makes destroyed objects compare equal to null, so this checks that
		// reloading destroyed the old cell, block and both images.
		Assert.True(old_cell == null && old_image == null && old_block == null && old_block_image == null);
		// The counts match a first load, so nothing from the old board is kept beside the new one.
		Assert.Equal(80 + 6, scene.block_image_list.block_image_list.Count);
		Assert.Equal(80, scene.data.block_base_list.block_base_list.Count);
		Assert.Equal(4, scene.data.block_group_list.block_group_list.Count);
	}

	[Fact]
	public void the_test_setting_and_the_edit_mode_flag_load_their_boards(){
		Scene scene = Play.start();
		// With is_load_test set, load_data(7) loads a board whose human starts at (1,1) instead of
		// board 0's (3,7).
		scene.settings.is_load_test = true;
		scene.loader.load_data(7);
		Assert.Equal(new Vector2(1, 1), at(scene.data.block_group_list.human));
		Assert.Equal(Const.Data.Block_base_type.gate, scene.data.block_base_list.get_block_base(3, 1).block_base_type);

		// Outside play mode, a frame with load_data_now set loads board 0 again and clears the
		// flag; isPlaying is restored before the asserts so a failure can't leave later tests out
		// of play mode.
		Application.isPlaying = false;
		scene.loader.load_data_now = true;
		Host.frame();
		Application.isPlaying = true;
		Assert.False(scene.loader.load_data_now);
		Assert.Equal(new Vector2(3, 7), at(scene.data.block_group_list.human));
	}

	[Fact]
	public void a_swipe_moves_the_pressed_group_and_a_tap_beside_it_moves_it_there(){
		Scene scene = Play.board();
		Block_group human = scene.data.block_group_list.human;
		// A swipe starting on the human moves it one cell that way and leaves it selected with its
		// mark shown.
		swipe(3, 7, 4, 7);
		Assert.Equal(new Vector2(4, 7), at(human));
		Assert.Equal(Const.Data.Block_group_state.selected, human.block_group_state);
		Assert.True(human.block_list[0].current_block_image.selected_mark.activeSelf);
		// (4,6) is next to the selected human, so the tap moves it there: x = 4*64 - 224 = 32, y =
		// 256 - 6*64 = -128.
		Host.tap(Play.x(4), Play.y(6));
		Assert.Equal(new Vector2(4, 6), at(human));
		Assert.Equal(new Vector3(32, -128, -1), human.block_list[0].current_block_image.transform.localPosition);
		// A tap on another group selects it and moves nothing.
		Host.tap(Play.x(4), Play.y(4));
		Assert.Equal(Const.Data.Block_group_state.none, human.block_group_state);
		Assert.Equal(Const.Data.Block_group_state.selected, group(scene, 3).block_group_state);
		Assert.Equal(new Vector2(4, 4), at(group(scene, 3)));
	}

	[Fact]
	public void walls_groups_the_edge_and_a_spent_count_stop_a_move(){
		Scene scene = Play.board();
		Block_group human = scene.data.block_group_list.human;
		// The first step down succeeds; the second, to (3,9), is refused and the human stays on
		// row 8.
		swipe(3, 7, 3, 8);
		swipe(3, 8, 3, 9);
		Assert.Equal(new Vector2(3, 8), at(human));

		// Group 0 steps down once and is refused the next step.
		swipe(4, 2, 4, 3);
		swipe(4, 3, 4, 4);
		Assert.Equal(new Vector2(4, 3), at(group(scene, 0)));

		Block_group number = group(scene, 2);
		// Column -1 is off the board: the move is refused and, as the unchanged count shows,
		// spends nothing.
		swipe(0, 3, -1, 3);
		Assert.Equal(new Vector2(0, 3), at(number));
		Assert.Equal(1, number.current_count);
		// The number group starts with a count of 1: this move spends it, the label reads 0, and
		// the next swipe is refused.
		swipe(0, 3, 1, 3);
		Assert.Equal(new Vector2(1, 3), at(number));
		Assert.Equal(0, number.current_count);
		Assert.Equal("0", number.block_list[0].current_block_image.count_label.text);
		swipe(1, 3, 2, 3);
		Assert.Equal(new Vector2(1, 3), at(number));
	}

	[Fact]
	public void a_killer_beside_the_human_ends_the_game_and_nothing_moves_after(){
		Scene scene = Play.board();
		// One step right leaves play going; the next, to (5,7), ends the game and opens the result
		// window.
		swipe(3, 7, 4, 7);
		Assert.Equal(Const.Data.Game_state.play, scene.game_state_manager.game_state);
		swipe(4, 7, 5, 7);
		Assert.Equal(Const.Data.Game_state.game_over, scene.game_state_manager.game_state);
		Assert.True(scene.result_window.gameObject.activeSelf);
		Assert.Equal("Game Over", scene.result_window.label.text);
		// After game over swipes are ignored, so the human stays at (5,7).
		swipe(5, 7, 5, 6);
		Assert.Equal(new Vector2(5, 7), at(scene.data.block_group_list.human));
	}

	[Fact]
	public void the_human_on_the_gate_clears(){
		Scene scene = Play.board();
		// Three steps bring the human to (1,8) with play still going; stepping onto the gate at
		// (1,9) clears, and the last one-shot played is the clip named clear.
		swipe(3, 7, 2, 7);
		swipe(2, 7, 1, 7);
		swipe(1, 7, 1, 8);
		Assert.Equal(Const.Data.Game_state.play, scene.game_state_manager.game_state);
		swipe(1, 8, 1, 9);
		Assert.Equal(Const.Data.Game_state.game_claer, scene.game_state_manager.game_state);
		Assert.Equal("Cleard!", scene.result_window.label.text);
		Assert.Equal("clear", scene.se.audio.oneShots[scene.se.audio.oneShots.Count - 1].name);
	}

	[Fact]
	public void the_key_opens_and_closes_the_locked_gate_and_the_human_leaves_through_it(){
		Scene scene = Play.board();
		Block_base locked_gate = scene.data.block_base_list.get_block_base(3, 0);
		// The key group on the lock base at (5,4) empties the locked gate at (3,0); moving it off
		// closes and greys the gate, and moving it back opens it in red.
		swipe(4, 4, 5, 4);
		Assert.Equal(Const.Data.Block_base_state.empty, locked_gate.block_base_state);
		swipe(5, 4, 4, 4);
		Assert.Equal(Const.Data.Block_base_state.gate_closed, locked_gate.block_base_state);
		Assert.Equal(scene.settings.button_unavailable, locked_gate.current_block_image.widget.color);
		swipe(4, 4, 5, 4);
		Assert.Equal(scene.settings.red, locked_gate.current_block_image.widget.color);
		// With the gate open, seven swipes up column 3 walk the human from row 7 onto the gate
		// cell at row 0, which clears the game.
		for(int row = 7; row > 0; row--){
			swipe(3, row, 3, row - 1);
		}
		Assert.Equal(new Vector2(3, 0), at(scene.data.block_group_list.human));
		Assert.Equal(Const.Data.Game_state.game_claer, scene.game_state_manager.game_state);
	}

	[Fact]
	public void undo_puts_the_last_group_back_and_gives_its_move_back(){
		Scene scene = Play.board();
		Block_group number = group(scene, 2);
		swipe(3, 7, 4, 7);
		swipe(0, 3, 1, 3);
		Assert.Equal(0, number.current_count);
		// The tap at (160, 1018) hits button_undo; the first undo reverts the number group's move
		// and gives its count and label back.
		Host.tap(160, 1018);
		Assert.Equal(new Vector2(0, 3), at(number));
		Assert.Equal(1, number.current_count);
		Assert.Equal("1", number.block_list[0].current_block_image.count_label.text);
		// A second undo reverts the human's move, leaving no moves recorded.
		Host.tap(160, 1018);
		Assert.Equal(new Vector2(3, 7), at(scene.data.block_group_list.human));
		Assert.Empty(scene.data.block_group_list.moved_group_list);
	}

	[Fact]
	public void restart_puts_every_block_back(){
		Scene scene = Play.board();
		Block_group number = group(scene, 2);
		swipe(0, 3, 1, 3);
		swipe(4, 4, 5, 4);
		swipe(3, 7, 4, 7);
		swipe(4, 7, 5, 7);
		Assert.Equal(Const.Data.Game_state.game_over, scene.game_state_manager.game_state);
		// The tap at (480, 1018) restarts from game over: state, window, every group, the count,
		// the locked gate and the human mark on (5,7) return to their loaded values.
		Host.tap(480, 1018);
		Assert.Equal(Const.Data.Game_state.play, scene.game_state_manager.game_state);
		Assert.False(scene.result_window.gameObject.activeSelf);
		Assert.Equal(new Vector2(3, 7), at(scene.data.block_group_list.human));
		Assert.Equal(new Vector2(0, 3), at(number));
		Assert.Equal(1, number.current_count);
		Assert.Equal(new Vector2(4, 4), at(group(scene, 3)));
		Assert.Equal(Const.Data.Block_base_state.gate_closed, scene.data.block_base_list.get_block_base(3, 0).block_base_state);
		Assert.True(scene.data.block_base_list.get_block_base(5, 7).has_human() == false);
		// Moves are accepted again after the restart.
		swipe(3, 7, 3, 6);
		Assert.Equal(new Vector2(3, 6), at(scene.data.block_group_list.human));
	}

	[Fact]
	public void clear_now_clears_the_game_once(){
		Scene scene = Play.board();
		// clear_now is acted on in a frame and then reset, so the second frame does nothing more
		// and only one one-shot sound is played.
		scene.settings.clear_now = true;
		Host.frame();
		Host.frame();
		Assert.False(scene.settings.clear_now);
		Assert.Equal(Const.Data.Game_state.game_claer, scene.game_state_manager.game_state);
		Assert.Single(scene.se.audio.oneShots);
	}
}
