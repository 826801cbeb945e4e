using UnityEngine;

namespace ESCAPE.UI
{
	public class Re_bound_panel : MonoBehaviour {
		public UIPanel panel;

		/// <summary>
		/// Moves the clip centre against the panel's position, keeping its size, so the clipped
		/// window stays where it was on the screen.
		/// </summary>
		public void reclip(){
			Vector4 clip = panel.clipRange;
			Vector3 position = panel.transform.localPosition;
			panel.clipRange = new Vector4(-position.x, -position.y, clip.z, clip.w);
		}
	}
}
