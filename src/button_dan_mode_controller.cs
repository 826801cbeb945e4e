/*
 * Holds a UI_controller and a GameObject reference; Start and Update are both empty.
 */
using UnityEngine;

public class button_dan_mode_controller : MonoBehaviour
{
    //****************************************
    public UI_controller ui;
    public GameObject button_pressed;
    //****************************************


	void Start () {
	}

	void Update () {
	}

}
