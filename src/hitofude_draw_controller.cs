/*
 * Stretches and rotates a line object so it starts at one point and points toward another in its
 * parent's plane, keeping its z and its y and z scale.
 */
using UnityEngine;

public class hitofude_draw_controller : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void draw_line(GameObject line, Vector3 from, Vector3 to) {

		Vector3 fromv = new Vector3 (from.x, from.y, 0);
		Vector3 tov = new Vector3 (to.x, to.y, 0);

		float length = (tov - fromv).magnitude;
		Vector3 tmp_scale = line.transform.localScale;
		Vector3 tmp_pos = line.transform.localPosition;

		line.transform.localPosition = new Vector3(from.x, from.y, tmp_pos.z);
		// The x scale is twice the 2D distance; for example, from (0,0) to (3,4) gives a length of
		// 5 and an x scale of 10.
		line.transform.localScale = new Vector3(length*2.0f, tmp_scale.y, tmp_scale.z);
		// Turns local +x toward the target, so the sprite's pivot sits at from.
		line.transform.localRotation = Quaternion.FromToRotation(new Vector3(1.0f, 0, 0), (tov-fromv).normalized);
	}
}
