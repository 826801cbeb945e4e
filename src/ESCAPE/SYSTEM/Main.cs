/*
 * Holds the shared references that other components reach through main_static, which the first
 * Main to run Start claims. Update logs the collider hit by a click through the UI camera.
 */
using UnityEngine;
using ESCAPE.DATA;
using ESCAPE.SYSTEM;
using ESCAPE.UI;

namespace ESCAPE.SYSTEM
{
    public class Main : MonoBehaviour {
        public static Main main_static;
        public ESCAPE.DATA.Data data;
        public Save_data save_data;
        public Loader loader;
        public Settings settings;
        public System_button system_button;
        public Ui ui;
        public Game_state_manager game_state_manager;
        public Block_image_list block_image_list;
        public GameObject block_image_prefab;

        void Start(){
            if (main_static == null) {
                main_static = this;
            }
        }

        void Update() {
            if(Input.GetMouseButtonDown(0)) {
                Ray ray = ui.UI_camera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit)) {
                    print("raycasting... clicked:" + hit.collider.gameObject.name);
                }
            }
        }


        /// <summary>
        /// Both axes are scaled by 640/Screen.width into a 640-wide space. On a 1280-wide screen,
        /// x=640 becomes 320.
        /// </summary>
        public static Vector3 get_mouse_position() {
            Vector3 v = Input.mousePosition;
            v.x = v.x * 640/Screen.width;
            v.y = v.y * 640/Screen.width;
            return v;
        }
    }
}
