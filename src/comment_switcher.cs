using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows exactly one comment, picked by the level number.
/// </summary>
public class comment_switcher : MonoBehaviour {

	public List<GameObject> comments;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void show(int input_level) {

		foreach (GameObject comment in comments) {
			comment.SetActive(false);
		}
		// Cycles through three comments, for example level 7 gives 1. At least three entries are
		// needed.
		int level = input_level % 3;
		comments [level].SetActive (true);
	}
}
