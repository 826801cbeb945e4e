using UnityEngine;

/// <summary>
/// The root of the point prefab.
/// </summary>
public class hitofude_point_parent_controller : MonoBehaviour {
	public hitofude_point_controller point;
}
