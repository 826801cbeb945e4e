/*
 * Resets the panel's vertical offset to zero, keeping x and z, then has the rebound component
 * reclip; refresh calls Press(true) then Press(false) on the draggable panel.
 */
using UnityEngine;

namespace ESCAPE.UI{
	public class panel_scroll_controller : MonoBehaviour {
		public UIPanel panel;
		public UIDraggablePanel drag;
		public Re_bound_panel rebound;
		public bool reposition_now;

		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		public void reposition(){
			Vector3 old_position = panel.transform.localPosition;

			panel.transform.localPosition = new Vector3(old_position.x, 0, old_position.z);
			rebound.reclip();
		}

		public void refresh(){
			drag.Press(true);
			drag.Press(false);
		}
	}
}
