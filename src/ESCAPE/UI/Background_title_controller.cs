/*
 * Controls the title screen's background and mode buttons. initialize returns the three animated
 * transforms to their local origin. change_layer moves the background, both mode buttons and both
 * labels into the given depth layers. change_layer_back and change_layer_front choose the plain or
 * the animation set of depths, keeping the object's own layer number.
 */
using UnityEngine;
using ESCAPE.DATA;
using ESCAPE.SYSTEM;
using ESCAPE.UI;

namespace ESCAPE.UI
{
    public class Background_title_controller : MonoBehaviour
    {


        public UIPanel panel_background;
        public UIPanel panel_button;

        public Depth_controller background_depth;
        public Depth_controller button_mode_normal_depth;
        public Depth_controller button_mode_dan_depth;

        public Depth_controller button_mode_normal_label_depth;
        public Depth_controller button_mode_dan_label_depth;

        public Transform animation_position_background;
        public Transform animation_position_buttons;
        public Transform animation_position_buttons_label;
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void initialize() {
            print("initialized");
            animation_position_background.localPosition = new Vector3(0f, 0f, 0f);
            animation_position_buttons.localPosition = new Vector3(0f, 0f, 0f);
            animation_position_buttons_label.localPosition = new Vector3(0f, 0f, 0f);
        }

        /// <summary>
        /// Both mode buttons share button_depth and both labels share label_depth, and all five
        /// controllers receive the same layer number.
        /// </summary>
        public void change_layer(Depth_controller.depth_layer back_depth, Depth_controller.depth_layer button_depth, Depth_controller.depth_layer label_depth, int input_layer_no) {
            background_depth.change_layer(back_depth, input_layer_no);
            button_mode_normal_depth.change_layer(button_depth, input_layer_no);
            button_mode_dan_depth.change_layer(button_depth, input_layer_no);
            button_mode_normal_label_depth.change_layer(label_depth, input_layer_no);
            button_mode_dan_label_depth.change_layer(label_depth, input_layer_no);
        }

        public void change_layer_back() {
            // Passes this object's current layer, so the children follow whatever layer the title
            // object is on.
            int current_layer_no = this.gameObject.layer;
            change_layer(Depth_controller.depth_layer.Background_1, Depth_controller.depth_layer.Background_1_button, Depth_controller.depth_layer.Background_1_Label, current_layer_no);
        }

        public void change_layer_front() {
            int current_layer_no = this.gameObject.layer;
            change_layer(Depth_controller.depth_layer.Background_1_anim, Depth_controller.depth_layer.Background_1_button_anim, Depth_controller.depth_layer.Background_1_Label_anim, current_layer_no);
        }

    }
}
