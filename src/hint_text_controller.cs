using UnityEngine;

/// <summary>
/// Placeholder component with no behaviour of its own.
/// </summary>
public class hint_text_controller : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
