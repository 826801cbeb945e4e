/*
 * Holds only a UI_controller reference; its Start and Update bodies are empty.
 */
using UnityEngine;

public class button_answer_controller : MonoBehaviour
{
    //****************************************
    public UI_controller ui;
    //****************************************

    void Start () {
    }

    void Update () {
    }

}
