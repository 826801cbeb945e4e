/*
 * Checks Save_data as reached through scene.main. It covers what a start with clear_data wipes and
 * unlocks, and that level and rank states only rise. It also covers how stars and the highest rank
 * become text, how hint and answer waits count down from stored Unix times, and the one-time
 * tutorial and rank-ready flags.
 */
using ESCAPE.SYSTEM;
using UnityEngine;
using Xunit;

public class Save_data_tests {

	[Fact]
	public void start_unlocks_the_first_level_and_rank_after_clear_data_wipes(){
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("level_5", 3);
		PlayerPrefs.SetInt("level_0", 4);
		Scene scene = Scene.build();
		// clear_data is set after Scene.build but before the first frame, and the stored level_5
		// is gone after that frame.
		scene.settings.clear_data = true;
		Host.frame();
		Save_data save = scene.main.save_data;
		Assert.False(PlayerPrefs.HasKey("level_5"));
		Assert.Equal(Const.Ui.Level_state.Zero, save.get_select_level_data(0));
		Assert.Equal(Const.Ui.Level_state.Zero, save.get_select_dan_data(0));
		Assert.Equal(Const.Ui.Level_state.Locked, save.get_select_level_data(1));
	}

	[Fact]
	public void a_state_only_rises(){
		Save_data save = Play.start().main.save_data;
		save.set_select_level_data(2, Const.Ui.Level_state.Three);
		save.set_select_level_data(2, Const.Ui.Level_state.One);
		save.set_select_dan_data(1, Const.Ui.Level_state.Two);
		save.set_select_dan_data(1, Const.Ui.Level_state.Zero);
		Assert.Equal(Const.Ui.Level_state.Three, save.get_select_level_data(2));
		Assert.Equal(Const.Ui.Level_state.Two, save.get_select_dan_data(1));
	}

	[Fact]
	public void level_progress_counts_stars(){
		Scene scene = Play.start();
		Save_data save = scene.main.save_data;
		scene.settings.max_level = 10;
		save.set_select_level_data(0, Const.Ui.Level_state.Three);
		save.set_select_level_data(1, Const.Ui.Level_state.Three);
		save.set_select_level_data(2, Const.Ui.Level_state.One);
		// Out of 30 possible stars at 10 levels, Three, Three and One give 7, and 7/30 is 23.3%.
		Assert.Equal("★23.3%", save.get_level_progress());
		for(int i = 0; i < 10; i++){
			save.set_select_level_data(i, Const.Ui.Level_state.Three);
		}
		Assert.Equal("★100%", save.get_level_progress());
		PlayerPrefs.DeleteAll();
		scene.settings.max_level = 1000;
		save.set_select_level_data(0, Const.Ui.Level_state.One);
		// One star out of 3000 possible is expected as ★00.1%, with a two-digit whole part.
		Assert.Equal("★00.1%", save.get_level_progress());
	}

	[Fact]
	public void dan_progress_names_the_highest_rank_above_zero(){
		Scene scene = Play.start();
		Save_data save = scene.main.save_data;
		Assert.Equal("", save.get_dan_progress());
		save.set_select_dan_data(1, Const.Ui.Level_state.One);
		save.set_select_dan_data(3, Const.Ui.Level_state.Two);
		save.set_select_dan_data(4, Const.Ui.Level_state.Zero);
		// Rank 4 is Zero and does not count, so the highest rank above Zero is index 3, shown as
		// 4th dan.
		Assert.Equal("4th dan", save.get_dan_progress());
	}

	[Fact]
	public void hint_and_answer_waits_count_down_from_their_use(){
		Scene scene = Play.start();
		Save_data save = scene.main.save_data;
		Assert.Equal(0, save.remaining_time_hint());
		save.hint_used();
		Assert.InRange(save.remaining_time_hint(), 7198, 7200);
		PlayerPrefs.SetString("hint", (save.get_unix_time_now() - 1800).ToString());
		Assert.InRange(save.remaining_time_hint(), 5398, 5400);
		PlayerPrefs.SetString("hint", (save.get_unix_time_now() - 9000).ToString());
		Assert.Equal(0, save.remaining_time_hint());
		// After 9000 s the hint wait is 0 but its key is kept, unlike the answer key below.
		Assert.True(PlayerPrefs.HasKey("hint"));

		save.answer_used();
		Assert.InRange(save.remaining_time_answer(), 86398, 86400);
		PlayerPrefs.SetString("answer", (save.get_unix_time_now() - 90000).ToString());
		Assert.Equal(0, save.remaining_time_answer());
		Assert.False(PlayerPrefs.HasKey("answer"));
	}

	[Fact]
	public void tutorial_shows_once_and_ranks_get_ready(){
		Scene scene = Play.start();
		Save_data save = scene.main.save_data;
		Assert.False(save.has_tutorial_shown(3, true));
		Assert.True(save.has_tutorial_shown(3, true));
		// Each number and flag pair is tracked on its own, so (3, false) is still new after (3,
		// true).
		Assert.False(save.has_tutorial_shown(3, false));

		Assert.False(save.is_dan_ready());
		save.set_select_level_data(scene.settings.dan_unlock_level, Const.Ui.Level_state.Zero);
		// Any stored state for the unlock level, Zero included, makes ranks ready.
		Assert.True(save.is_dan_ready());
		PlayerPrefs.DeleteAll();
		save.set_dan_ready();
		Assert.True(save.is_dan_ready());
	}
}
