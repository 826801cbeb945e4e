/*
 * Button handlers that forward undo and restart to the game. Undo records which button was pressed
 * before asking the block groups to step back.
 */
using UnityEngine;
using ESCAPE.DATA;
using ESCAPE.SYSTEM;
using ESCAPE.UI;

namespace ESCAPE.SYSTEM
{
    public class System_button : MonoBehaviour
    {
        // Use this for initialization
        public Main main;
        void Start()
        {
        
        }

        //カットイン版
        public void undo_pressed() {
            main.game_state_manager.pressed_button = Button.button_type.button_undo;
            main.data.block_group_list.undo();
        }

        public void restart_pressed() {
            main.game_state_manager.reset();
        }
    }
}
