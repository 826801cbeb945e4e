using UnityEngine;

/// <summary>
/// Receives NGUI's drag message; only the horizontal delta is printed.
/// </summary>
public class background_panel_controller : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		}

	/// <summary>
	/// NGUI passes the drag movement since the last event as delta.
	/// </summary>
	void OnDrag(Vector2 delta)
	{
		print(delta.x);
	}
}
