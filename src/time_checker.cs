/*
 * Component with empty Start and Update, so it has no effect when attached.
 */
using UnityEngine;

public class time_checker : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
