/*
 * Has no fields, and its Start and Update bodies are empty.
 */
using UnityEngine;

public class buttons_title_controller : MonoBehaviour
{
    //****************************************

    void Start () {
	}

	void Update () {
	}

}
