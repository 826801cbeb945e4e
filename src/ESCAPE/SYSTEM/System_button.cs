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
        }

        public void restart_pressed() {
        }
    }
}
