/*
 * Has no fields, and its Start and Update are empty.
 */
using UnityEngine;

public class button_hint_yes_controller : MonoBehaviour
{
    //****************************************

	void Start () {
	}

	void Update () {
	}

}
