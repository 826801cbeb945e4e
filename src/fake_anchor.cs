using UnityEngine;

public class fake_anchor : MonoBehaviour {

	public GameObject ref_anchor;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only the first enable takes the reference position. The reference is destroyed, so later
	/// enables do nothing.
	/// </summary>
	void OnEnable(){
		if (ref_anchor != null) {
			this.transform.localPosition = ref_anchor.transform.localPosition;
			Destroy(ref_anchor.gameObject);
		}
	}
}
