/*
 * Checks Settings: the screen type found from the aspect ratio and the layout values it picks, the
 * language choice, and how a rank maps to a level and a name.
 */
using ESCAPE.SYSTEM;
using UnityEngine;
using Xunit;

public class Settings_tests {

	[Theory]
	[InlineData(640, 1136, Settings.screen_type_enum.iphone_5_9_16, 400, -10)]
	[InlineData(640, 960, Settings.screen_type_enum.iphone_4_2_3, 450, 25)]
	[InlineData(768, 1024, Settings.screen_type_enum.ipad_3_4, 350, 50)]
	public void screen_type_comes_from_the_aspect_and_picks_the_layout(int width, int height, Settings.screen_type_enum type, int hitofude_width, int offset_y){
		// Play.start clears saved data and sets the language. The screen size is then replaced
		// before a new scene is built.
		Play.start();
		Screen.width = width;
		Screen.height = height;
		Scene scene = Scene.build();
		Host.frame();
		Settings settings = scene.settings;
		Assert.Equal(type, settings.screen_type);
		Assert.Equal(hitofude_width, settings.get_hitofude_width());
		Assert.Equal(offset_y, settings.get_hitofude_offset_y());
		// The type is kept once found.
		Screen.height = width;
		Assert.Equal(type, settings.get_screen_type());
	}

	[Fact]
	public void layout_lookups_follow_the_screen_type(){
		Settings settings = Play.start().settings;
		Assert.Equal(new Vector2(0, 60), settings.object_reposition(ngui_screen_adjust.object_type.normal_mode));
		Assert.Equal(-260f, settings.get_panel_level_offset_y_bottom());
		settings.screen_type = Settings.screen_type_enum.iphone_4_2_3;
		Assert.Equal(new Vector2(0, 260), settings.object_reposition(ngui_screen_adjust.object_type.applimotion));
		Assert.Equal(-172f, settings.get_panel_level_offset_y_bottom());
		settings.screen_type = Settings.screen_type_enum.ipad_3_4;
		Assert.Equal(new Vector2(0, 160), settings.object_reposition(ngui_screen_adjust.object_type.result_stars));
		Assert.Equal(-120f, settings.get_panel_level_offset_y_bottom());
	}

	[Fact]
	public void the_language_setting_overrides_the_device(){
		Settings settings = Play.start().settings;
		// Play.start sets the device to English. With no language setting the device language
		// decides, and en or jp override it.
		Assert.False(settings.is_japanese());
		Application.systemLanguage = SystemLanguage.Japanese;
		Assert.True(settings.is_japanese());
		settings.system_language = Settings.System_language.en;
		Assert.False(settings.is_japanese());
		Application.systemLanguage = SystemLanguage.English;
		settings.system_language = Settings.System_language.jp;
		Assert.True(settings.is_japanese());
	}

	[Fact]
	public void dan_to_level_stays_within_the_range(){
		Settings settings = Play.start().settings;
		settings.dan_range_min[2] = 3;
		settings.dan_range_max[2] = 5;
		bool[] seen = new bool[7];
		for(int i = 0; i < 300; i++){
			int level = settings.dan_to_level(2);
			Assert.InRange(level, 3, 5);
			seen[level] = true;
		}
		// 300 draws land in 3..5 and hit both ends, so the maximum is inclusive.
		Assert.True(seen[3] && seen[5]);
		// int_to_dan counts from 0, so 2 names the 3rd dan.
		Assert.Equal("3rd dan", settings.int_to_dan(2));
	}
}
