/*
 * For the ipad_3_4 screen type, shows the iPad image and hides the iPhone one at Start; for any
 * other type, it does the reverse.
 */
using UnityEngine;
using ESCAPE.SYSTEM;

public class image_switcher_size: MonoBehaviour {

	public Main main;
	public GameObject iphone;
	public GameObject ipad;

	// Use this for initialization
	void Start () {
		if (main.settings.screen_type == Settings.screen_type_enum.ipad_3_4) {
			iphone.SetActive(false);
			ipad.SetActive(true);
		} else {
			iphone.SetActive(true);
			ipad.SetActive(false);
		}
	}
}
