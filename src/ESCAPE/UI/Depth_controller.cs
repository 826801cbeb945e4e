using UnityEngine;

namespace ESCAPE.UI
{
	public class Depth_controller : MonoBehaviour {

		/// <summary>
		/// Drawing order from back to front; the widget's depth is the place in this list.
		/// </summary>
		public enum depth_layer{
			Background_1,
			Background_1_button,
			Background_1_Label,
			Background_1_anim,
			Background_1_button_anim,
			Background_1_Label_anim,
		}

		public UIWidget widget;

		public void change_layer(depth_layer input_layer, int input_layer_no){
			widget.depth = (int)input_layer;
			this.gameObject.layer = input_layer_no;
		}
	}
}
