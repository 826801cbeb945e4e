/*
 * Drives one level-select button in an NGUI scroll list. A press records the time and the touch
 * position. OnClick accepts the release as a click only if it comes soon enough and the vertical
 * move is small, so scrolling is not read as a selection. Clicks, presses and drags travel up the
 * parent chain to a button with no parent. That root button sends press state to custom_scroll
 * and, unless locked, passes its level to button_controller. change_label, show_button and
 * hide_button set the text and the marker object for level_state.
 */
using UnityEngine;

/// <summary>
/// NGUI に関する処理をやる
/// </summary>
public class button_select_level_controller : MonoBehaviour
{
    public enum level_state
    {
              Locked,
                Zero,
                 One,
                 Two,
               Three,
    }
    //****************************************
    public int               level;
    public level_state       state;
    /// <summary>
    /// Non-null on child parts of a button. Such a child forwards clicks, presses and drags to the
    /// parent instead of acting itself.
    /// </summary>
    public button_select_level_controller parent;
    public button_controller button;
    
    public bool                    is_dan;
    /// <summary>
    /// Read only in Awake, which clears it after use.
    /// </summary>
    [HideInInspector][SerializeField] private UIPanel panel;

    //****************************************

    public             UILabel uilabel;
    public               string label_text = " ";
    public         BoxCollider box;
    public          GameObject background;
    public          GameObject label;
    public          GameObject locked;
    public          GameObject zero;
    public          GameObject one;
    public          GameObject two;
    public          GameObject three;
    public UIDraggablePanel draggablePanel;

    public    UI_controller ui;
    public    custom_scroll scroll;
    public   ESCAPE.UI.color_controller color;
    public             bool is_shown_again;

    //playerがクリックした瞬間の時刻
    public             float press_started_time;

    //playerがクリックした瞬間の座標
    public           Vector2 press_started_position;

    //****************************************
    void Awake()
    {

        //panel がカウント0になると破棄されてしまうため、draggablePanel保存して無効化
        if (panel != null) {
            if (draggablePanel == null) {
                draggablePanel = panel.GetComponent<UIDraggablePanel>();
                // Adds the component when the panel lacks one, so draggablePanel is not left null
                // while a panel was assigned.
                if (draggablePanel == null) {draggablePanel=panel.gameObject.AddComponent<UIDraggablePanel>();}
            }
            // The panel is nulled only after draggablePanel has been captured from it.
            panel = null;
        }
    }
    void Start () {
        if (draggablePanel == null)
        {
            // Falls back to the nearest UIDraggablePanel up the hierarchy when none was stored.
            draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        }

    }
    /// <summary>
    /// On Click
    /// </summary>
    void OnClick ()
	{
        print("clicked");
        // A click counts only if the release comes within the time limit after OnPress and the
        // vertical move stays under the pixel limit, so scrolling the list does not select a
        // level. A root button, whose parent is null, reads the settings through its own ui.
        UI_controller root_ui = ui;
        if (parent != null) {root_ui = parent.ui;}
        // For example, with a limit time of 0.3 s and a limit of 20 units, a release 0.2 s after
        // the press with a vertical move of 15 counts as a click. A move of 25 prints "dragged"
        // instead. The horizontal movement is not checked.
        if (Time.time <= press_started_time + root_ui.hitofude_data.settings.button_select_level_click_detection_limit_time) {
           if (Mathf.Abs(get_touched_position().y - press_started_position.y) < root_ui.hitofude_data.settings.button_select_level_click_detection_limit_pixel) {

                button_clicked();
            }else {print("dragged");}
        }else {print("too long time");}
    }
    /// <summary>
    /// ボタンがクリックされたとき
    /// </summary>
    public void button_clicked()
    {
        // Only a root button acts, and a Locked one ignores the click. The two branches differ
        // only in the button type they set before button.clicked.
        if (parent == null) {
            if (state != level_state.Locked) {
                if (is_dan) {
                    button.type = button_controller.button_type.button_select_dan;
                    button.level = level;
                    button.clicked (ui);
                } else { 
                    button.type = button_controller.button_type.button_select_level;
                    button.level = level;
                    button.clicked (ui);
                }
            }
        } else {
            parent.button_clicked();
        }

    }

    /// <summary>
    /// On Press
    /// </summary>
    void OnPress (bool pressed)
    {
        if (pressed)
        {
            // The start is recorded only on press-down. The release still reaches button_pressed
            // with false, so the scroll sees the press end.
            press_started_time = Time.time;
            press_started_position = get_touched_position();
        }
        button_pressed(pressed);
    }
    public void button_pressed(bool pressed)
    {
        if (parent == null) {
            scroll.pressed(pressed);

        }else {
            parent.button_pressed(pressed);
        }
    }
    void OnDrag (Vector2 delta)
    {

        button_dragged(delta);
    }
    
    public void button_dragged(Vector2 delta)
    {
        // A root does nothing with drags; they only travel up the chain.
        if (parent == null) {

        } else {  
            parent.button_dragged(delta);
        }
    }
    /// <summary>
    /// On Scroll
    /// </summary>
    void OnScroll (float delta) {
        // Only logs the event; the delta is not used.
        if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
        {
            print("scrolled");
        }
    }
    /// <summary>
    /// ラベルを変更する
    /// </summary>
    public void change_label(int input_level, string input_label, level_state input_state, bool input_is_dan)
    {
        is_dan = input_is_dan;
        level = input_level;
        state = input_state;
        // Keeps button_controller's level in step. label_text is updated only when a label exists,
        // and show_button later redraws the label from it.
        button.level = level;
        if (uilabel != null) {
            uilabel.text = input_label;
            label_text = input_label;
        }
    }
    /// <summary>
    /// Shows
    /// </summary>
    public void show_button ()
    {
        background. SetActive(true);
        // Only ever set to true here, and not read anywhere in this class.
        if (is_shown_again == false) {
            is_shown_again = true;
        }
        uilabel. text = label_text;

        // All markers are cleared first, so at most one is shown. Zero has no branch, so a Zero
        // level shows no marker.
        locked. SetActive(false);
        zero.   SetActive(false);
        one.    SetActive(false);
        two.    SetActive(false);
        three.  SetActive(false);

        if (state == level_state.Locked) {
            locked. SetActive(true);
        }else if (state == level_state.One) {
            one.    SetActive(true);
        }else if (state == level_state.Two) {
            two.    SetActive(true);
        }else if (state == level_state.Three) {
            three.  SetActive(true);
        }

    }
    /// <summary>
    /// Enables
    /// </summary>
    public void enable_button ()
    {
        // Only turns the collider back on; the background, label and markers come back through
        // show_button.
        box.enabled = true;
    }
    /// <summary>
    /// Disables
    /// </summary>
    public void hide_button()
    {
        background. SetActive(false);
        // Without an enabled collider, NGUI sends no press or click events to this button.
        box.enabled = false;
        uilabel. text = string.Empty;

        locked. SetActive(false);
        zero.   SetActive(false);
        one.    SetActive(false);
        two.    SetActive(false);
        three.  SetActive(false);
    }
    /// <summary>
    /// タッチされた座標を取得する
    /// </summary>
    public Vector2 get_touched_position() {

        Vector2 position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        // A touch overrides the mouse, and only the first finger is used.
        if (Input.touchCount > 0) {
            position   = Input.GetTouch(0).position;
        }
        return screen_position_to_local_position(position);
    }
    /// <summary>
    /// screen_position_to_local_position 
    /// </summary>
    public Vector2 screen_position_to_local_position(Vector2 input_position)
    {
        // Both axes scale by 640/Screen.width, so the width always spans -320 to 320. The y range
        // depends on the aspect ratio: on a 1280x720 screen, the pixel (1280, 720) maps to (320,
        // 180).
        return new Vector2((input_position.x - Screen.width/2) * (640f/Screen.width),
                           (input_position.y - Screen.height/2) * (640f/Screen.width));
    }
}
