/*
 * Paints a UIWidget with one of the palette colors held in the settings, picked by the color
 * field, once at Start and again whenever set_color is called.
 */
using UnityEngine;

namespace ESCAPE.UI 
{
	public class color_controller : MonoBehaviour {
		public Ui ui;
		public UIWidget uiwidget;
		public color_type color;

		public enum color_type
		{
			base_color,
			white,
			red,
			button_unavailable,
			button_unavailable_label
		};

		// Use this for initialization
		void Start () {
			set_color ();
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		public void set_color() {
			// Falls back to a Ui found in the scene when none is assigned.
			if (ui == null) {
				ui = GameObject.FindObjectOfType<Ui> ();
			}
			// base_color is the default, so an unmatched enum value still gets a color.
			Color co = ui.main.settings.base_color;
			if (color == color_type.base_color) {
				co = ui.main.settings.base_color;
			} else if (color == color_type.white) {
				co = ui.main.settings.white;
			} else if (color == color_type.red) {
				co = ui.main.settings.red;
			} else if (color == color_type.button_unavailable) {
				co = ui.main.settings.button_unavailable;
			} else if (color == color_type.button_unavailable_label) {
				co = ui.main.settings.button_unavailable_label;
			}
			uiwidget.color = co;
		}
	}
}
