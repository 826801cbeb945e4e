/*
 * Drives hitofude figure 1 through the test host. figure() opens it from a fresh scene with the
 * level list hidden. tap_point turns a point's world position into a screen tap, so touches take
 * the player's input path. The tests cover the loaded layout, drawing the answer path to a clear,
 * and zooming and dragging within limits.
 */
using ESCAPE.SYSTEM;
using UnityEngine;
using Xunit;

public class Hitofude_tests {

	static Scene figure(){
		Scene scene = Play.start();
		scene.scroll.gameObject.SetActive(false);
		scene.hitofude_loader.load_data(1);
		return scene;
	}

	static void tap_point(Scene scene, int no){
		Vector2 p = Host.to_screen(scene.hitofude_data.points[no].transform.position);
		Host.tap(p.x, p.y);
	}

	static void near(Vector3 expected, Vector3 actual){
		// Positions come from float arithmetic such as 400f / 3f, so vectors are compared within
		// 0.01 units instead of exactly.
		Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);
	}

	[Fact]
	public void loading_figure_1_fits_its_points_and_keeps_lines_answer_and_quests(){
		Scene scene = figure();
		hitofude_data_controller data = scene.hitofude_data;
		Assert.Equal(5, data.points.Length);
		near(new Vector3(-400f / 3f, 190f - 400f / 3f, 0), data.points[0].transform.localPosition);
		near(new Vector3(0, 190, 0), data.points[4].transform.localPosition);
		near(new Vector3(400f / 3f, -210, 0), data.points[2].transform.localPosition);
		Assert.Equal(7, data.lines.Length);
		Assert.True(data.lines[0].is_available);
		Assert.False(data.lines[6].is_available);
		Assert.Equal(2, data.lines[6].arrow);
		Assert.Equal(hitofude_point_controller.point_state.normal, data.points[2].state);
		// The answer lists seven points, so it walks six lines. answer_lines holds them in that
		// order and answer_no counts from 1, so lines[4] is step 1 and lines[1] is step 6.
		Assert.Equal(new int[]{0, 4, 1, 0, 3, 2, 1}, data.answer);
		Assert.Same(data.lines[4], data.answer_lines[0]);
		Assert.Equal(1, data.lines[4].answer_no);
		Assert.Same(data.lines[1], data.answer_lines[5]);
		Assert.Equal(6, data.lines[1].answer_no);
		Assert.True(data.quest[1]);
		Assert.True(data.answer_lines[1].is_quest);
		Assert.False(data.answer_lines[0].is_quest);
		// Each line is laid from its first point to its second.
		Assert.Equal(data.points[0].transform.localPosition, data.lines[0].transform.localPosition);
		Assert.Equal(2 * 800f / 3f, data.lines[0].transform.localScale.x, 3);
	}

	[Fact]
	public void touching_the_answer_draws_every_line_and_clears(){
		Scene scene = figure();
		hitofude_data_controller data = scene.hitofude_data;
		tap_point(scene, 0);
		Assert.Same(data.points[0], data.current_point);
		Assert.Equal(hitofude_point_controller.point_state.current, data.points[0].state);
		Assert.Equal(hitofude_point_controller.point_state.unavailable, data.points[2].state);
		Assert.Equal(hitofude_point_controller.point_state.normal, data.points[4].state);
		// Point 2 is joined to 0 only by an unavailable line.
		tap_point(scene, 2);
		Assert.Same(data.points[0], data.current_point);
		tap_point(scene, 4);
		Assert.True(data.lines[4].is_drawn);
		// Back along the drawn line draws nothing.
		tap_point(scene, 0);
		Assert.Same(data.points[4], data.current_point);
		// With 0 and 4 already taken, these taps follow the answer 0, 4, 1, 0, 3, 2. That leaves
		// only the last step open, so the game must not be cleared yet.
		foreach(int no in new int[]{1, 0, 3, 2}){
			tap_point(scene, no);
		}
		Assert.NotEqual(Const.Data.Game_state.game_claer, scene.game_state_manager.game_state);
		tap_point(scene, 1);
		Assert.True(data.is_all_drawn());
		// lines[6] is unavailable and stays undrawn, yet is_all_drawn is true, so unavailable
		// lines do not count toward the clear.
		Assert.False(data.lines[6].is_drawn);
		Assert.Equal(Const.Data.Game_state.game_claer, scene.game_state_manager.game_state);
		Assert.Equal("Cleard!", scene.result_window.label.text);
		// The whole run is expected to play 'dot' exactly six times, the same as the number of
		// answer lines.
		Assert.Equal(6, scene.se.audio.oneShots.FindAll(c => c.name == "dot").Count);
	}

	[Fact]
	public void the_wheel_and_a_pinch_zoom_within_limits_and_a_tap_reaches_the_point_under_it(){
		Scene scene = figure();
		Transform scale = scene.touch_panel.touch_scale;
		Host.wheel(320, 568, 1);
		// One wheel step doubles the scale. Five more stop at 3 and minus ten stops at 1, so the
		// zoom stays between 1 and 3.
		Assert.Equal(2f, scale.localScale.x);
		Host.wait(0.5f);
		Host.wheel(320, 568, 5);
		Assert.Equal(3f, scale.localScale.x);
		Host.wait(0.5f);
		Host.wheel(320, 568, -10);
		Assert.Equal(1f, scale.localScale.x);
		Host.wait(0.5f);
		Host.pinch(320, 568, 100, 200);
		Assert.Equal(2f, scale.localScale.x, 3);
		Host.wait(1);
		hitofude_point_controller point = scene.hitofude_data.points[3];
		Vector2 p = Host.to_screen(point.transform.position);
		// At scale 2, point 3 lands at x = 320 - 800/3, about 53.3 pixels, and the tap there must
		// still hit it.
		Assert.Equal(320f - 800f / 3f, p.x, 1);
		Host.tap(p.x, p.y);
		Assert.Same(point, scene.hitofude_data.current_point);

		// With no move back after a pinch, a pinch that keeps the scale keeps the figure in place.
		scene = figure();
		scene.settings.reposition_aftar_pinch = false;
		Host.wheel(400, 700, 1);
		// Wheeling at (400, 700) is an offset of (80, 132) from the screen centre (320, 568).
		// Going from scale 1 to 2 moves the figure by minus that offset, keeping the point under
		// the wheel in place.
		near(new Vector3(-80, -132, 0), scene.touch_panel.touch_position.localPosition);
		Host.pinch(320, 568, 100, 100);
		near(new Vector3(-80, -132, 0), scene.touch_panel.touch_position.localPosition);
	}

	[Fact]
	public void a_drag_while_zoomed_moves_the_figure_within_limits_and_it_moves_back_after_a_pinch(){
		Scene scene = figure();
		Transform position = scene.touch_panel.touch_position;
		Host.wheel(320, 568, 1);
		Host.wait(0.5f);
		Host.drag(320, 568, 470, 568);
		// At scale 2 a 150-pixel drag moves the figure 150 units. The next drag of (300, -300)
		// would reach (450, -300) but is held at (200, -190).
		near(new Vector3(150, 0, 0), position.localPosition);
		Host.drag(320, 568, 620, 268);
		near(new Vector3(200, -190, 0), position.localPosition);
		Assert.Null(scene.hitofude_data.current_point);

		scene = figure();
		position = scene.touch_panel.touch_position;
		// Zooming at (20, 1068), an offset of (-300, 500) from the centre, would put the figure at
		// (300, -500), past the limits. Two seconds later it has moved back to (200, -190) and
		// stopped moving.
		Host.wheel(20, 1068, 1);
		Host.wait(2);
		near(new Vector3(200, -190, 0), position.localPosition);
		Assert.False(scene.ui_controller.is_repositioning_screen);
	}
}
