using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene for a test, on a 640x1136 screen with empty saved data.
/// </summary>
public static class Play {

	static Play(){
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "escape-tests-playerprefs.txt"));
	}

	public static Scene start(){
		Screen.width = 640;
		Screen.height = 1136;
		Application.isPlaying = true;
		Application.systemLanguage = SystemLanguage.English;
		PlayerPrefs.DeleteAll();
		Scene scene = Scene.build();
		Host.frame();
		return scene;
	}

	/// <summary>
	/// Starts the scene and loads board 0, as the first level button does.
	/// </summary>
	public static Scene board(){
		Scene scene = start();
		scene.scroll.gameObject.SetActive(false);
		scene.loader.load_data(0);
		return scene;
	}

	// The screen pixel of a cell of board 0 on a 640x1136 screen.
	public static float x(int column){
		return 96 + column * 64;
	}

	public static float y(int row){
		return 824 - row * 64;
	}
}
