/*
 * Shows one tutorial slide at a time on a clickable window and hides the whole window on click,
 * shrinking and lowering it for the ipad_3_4 screen type at start. Hiding from slide 6 starts the
 * stage countdown on the UI controller's large label; slide 7 ignores clicks.
 */
using UnityEngine;
using System.Collections.Generic;
using ESCAPE;

namespace ESCAPE.UI {
public class Window_tutorial_controller : MonoBehaviour {

	public Ui ui;
	public Transform scale;
	public int click_count;
	public int slide_no;
	public List<GameObject> slides = new List<GameObject>();

	// Use this for initialization
	void Start () {
		if (ui.main.settings.get_screen_type() == SYSTEM.Settings.screen_type_enum.ipad_3_4) {
			scale.localScale = new Vector3 (0.66f, 0.66f, 1f);
			Vector3 pos = scale.localPosition;
			pos.y = -50f;
			scale.localPosition = pos;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick() {
		// show resets click_count to 0, so a click after show hides the window unless slide_no is
		// 7, which stays open until hide is called directly.
		if (click_count >= 0 && slide_no != 7) {
			hide ();
		}
		click_count++;
	}

	public void show(int no) {
		slide_no = no;
		click_count = 0;
		slides[no].SetActive(true);
	}

	public void hide() {
		foreach (GameObject slide in slides) {
			slide.SetActive(false);
		}
		this.gameObject.SetActive (false);
		// The countdown length comes from the stage setting for remaining time in seconds.
		if (slide_no == 6) {
			UI_controller uc = GameObject.FindObjectOfType<UI_controller> ();
			uc.UI_label_large.GetComponent<time_count_controller>().start_count(uc.hitofude_data.settings.dan_stage_remaining_time_in_seconds);
		}
	}
}
}
