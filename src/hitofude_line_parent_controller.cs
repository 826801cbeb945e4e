using UnityEngine;

/// <summary>
/// The root of the line prefab.
/// </summary>
public class hitofude_line_parent_controller : MonoBehaviour {
	public hitofude_line_controller line;
}
