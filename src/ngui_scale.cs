using UnityEngine;

public class ngui_scale : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Vector3 scale = this.transform.localScale;

		// Scales by screen width over 640 and forces z to 1. Example: width 1080 gives 1.6875.
		float ratio = Screen.width / 640f;

		this.transform.localScale = new Vector3(scale.x * ratio, scale.y * ratio , 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
