using UnityEngine;

/// <summary>
/// The engine's part at run time: frames, and the pointer, wheel and touches of a person, in
/// screen pixels with the origin bottom-left.
/// </summary>
public static class Host {

	public static void frame(){
		PlayerLoop.Frame();
	}

	public static void frames(int count){
		for(int i = 0; i < count; i++){
			PlayerLoop.Frame();
		}
	}

	public static void wait(float seconds){
		frames(Mathf.RoundToInt(seconds / Time.deltaTime));
	}

	static void pointer(float x, float y, bool held){
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseHeld = held;
		PlayerLoop.Frame();
	}

	public static void tap(float x, float y){
		pointer(x, y, true);
		pointer(x, y, false);
	}

	/// <summary>
	/// Presses at the start, moves to the end over moving_frames and holds still there for
	/// holding_frames before the release.
	/// </summary>
	public static void move(float x1, float y1, float x2, float y2, int moving_frames, int holding_frames){
		pointer(x1, y1, true);
		for(int i = 1; i <= moving_frames; i++){
			pointer(x1 + (x2 - x1) * i / moving_frames, y1 + (y2 - y1) * i / moving_frames, true);
		}
		for(int i = 0; i < holding_frames; i++){
			pointer(x2, y2, true);
		}
		pointer(x2, y2, false);
	}

	public static void swipe(float x1, float y1, float x2, float y2){
		move(x1, y1, x2, y2, 4, 0);
	}

	public static void drag(float x1, float y1, float x2, float y2){
		move(x1, y1, x2, y2, 15, 5);
	}

	/// <summary>
	/// The mouse wheel turned by delta at x, y: it turns for two frames, as the touch panel
	/// starts its zoom on the first and applies it on the second.
	/// </summary>
	public static void wheel(float x, float y, float delta){
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseScrollWheel = delta;
		frames(2);
		Input.mouseScrollWheel = 0f;
		frame();
	}

	/// <summary>
	/// Two fingers about x, y whose distance goes from distance_1 to distance_2, then lifted.
	/// </summary>
	public static void pinch(float x, float y, float distance_1, float distance_2){
		for(int i = 0; i <= 5; i++){
			float d = distance_1 + (distance_2 - distance_1) * i / 5f;
			TouchPhase phase = TouchPhase.Moved;
			if(i == 0){
				phase = TouchPhase.Began;
			}
			Input.touches = new Touch[]{new Touch(new Vector2(x - d / 2f, y), phase), new Touch(new Vector2(x + d / 2f, y), phase)};
			frame();
		}
		Input.touches = new Touch[0];
		frame();
	}

	/// <summary>
	/// The screen pixel of a point in the UI root's units.
	/// </summary>
	public static Vector2 to_screen(Vector3 position){
		float unit = Screen.width / 640f;
		return new Vector2(position.x * unit + Screen.width / 2f, position.y * unit + Screen.height / 2f);
	}
}
