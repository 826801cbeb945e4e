using UnityEngine;
using ESCAPE.UI;

namespace ESCAPE.SYSTEM
{
	/// <summary>
	/// The state of the level being played and its result window.
	/// </summary>
	public class Game_state_manager : MonoBehaviour {

		public Main main;
		public Const.Data.Game_state game_state;
		public Button.button_type pressed_button;
		public window_dan_clear_controller result_window;
		public SE_controller se_controller;
		public time_count_controller time_count_controller;

		/// <summary>
		/// Starts the level over: the cells are emptied before the blocks go back, and resetting
		/// counts as no press, so no number group's count changes.
		/// </summary>
		public void reset(){
			pressed_button = Button.button_type.none;
			game_state = Const.Data.Game_state.play;
			main.data.block_base_list.reset();
			main.data.block_group_list.reset();
			result_window.wait_end();
		}

		public void game_over(){
			game_state = Const.Data.Game_state.game_over;
			result_window.show_window(window_dan_clear_controller.animation_state.game_over);
		}

		public void game_clear(){
			game_state = Const.Data.Game_state.game_claer;
			// A rank stage won in time keeps the time that was left.
			time_count_controller.stop_count();
			se_controller.play_audio(SE_controller.SE_list.clear);
			result_window.show_window(window_dan_clear_controller.animation_state.cleared);
		}

		public void time_out(){
			game_state = Const.Data.Game_state.time_out;
			se_controller.play_audio(SE_controller.SE_list.time_out);
			result_window.show_window(window_dan_clear_controller.animation_state.time_out);
		}
	}
}
