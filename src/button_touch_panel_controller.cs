/*
 * Turns touch, mouse and scroll-wheel input over the puzzle view into taps, drags, pinch zooms and
 * an animated recentering. Pan and zoom are applied through
 * UI_controller.button_touch_panel_pinched. Each frame Update takes one branch in priority order:
 * recentering, an active pinch, non_drag_mode taps, an active drag, or idle detection that starts
 * pinches or sends taps. Screen pixels are mapped into a space 640 units wide, and taps are
 * further corrected for the current pan and zoom. limit_move clamps every pan to a range that
 * grows with the zoom.
 */
using UnityEngine;

public class button_touch_panel_controller : MonoBehaviour
{
    //****************************************
    public UI_controller ui;
    public BoxCollider box;

    /// <summary>
    /// The range, in the 640-wide local space, where taps are accepted; Start overwrites the y
    /// range.
    /// </summary>
    public Vector2 touch_range_x = new Vector2(-320f,320f);

    public Vector2 touch_range_y = new Vector2(-320f,320f);

    //タッチ記録
    public Vector2[] last_touch_position= new Vector2[2];

    /// <summary>
    /// When set, a held mouse button drives the wheel-style pinch, and OnPress never starts a drag.
    /// </summary>
    public bool is_pinch_test;

    //タッチの拡大状況の確認
    public  bool        is_pinch_started; //ピンチ操作開始されたか否か

    /// <summary>
    /// Set when a pinch was started by the wheel or by the pinch-test mouse mode rather than two
    /// fingers. In wheel mode the pinch ends on the first frame without wheel input.
    /// </summary>
    public  bool mouse_wheel_pinch_mode;

    public Vector2 last_mouse_position;
    //選択状態の時のドラッグ操作開始されたか否か
    public        bool is_drag_started;

    //移動対象のTransform
    public Transform touch_scale;
    public Transform touch_position;

    //バックアップ。ドラッグの使用跡
    public Vector2 drag_start_position;

    //実際にタップした画面上の座標
    public Vector2 pinch_start_position;

    //ドラッグした Transform 
    public Vector2 drag_start_center;


    //実際にタップした画面上の座標
    public Vector2 pinch_start_center;

    //ピンチ開始時の拡大率
    public       float base_scale_factor;
    //前にしていした拡大率
    public       float last_scale_factor;

    /// <summary>
    /// Running scale for wheel pinches, seeded with the current scale and increased by each frame's
    /// wheel delta.
    /// </summary>
    public      float last_scale_factor_wheel;

    public hitofude_point_parent_controller pinch_point;

    /// <summary>
    /// Set by reposition_screen_start and cleared by Update once the target is reached; the same
    /// flag is mirrored on ui.
    /// </summary>
    public bool is_repositioning_screen;
    public float seconds_from_reposition_screen_started;
    public Vector2 reposition_start_position;
    public Vector2 reposition_target_position;
    /// <summary>
    /// While true, Update sends every touch as a press and leaves this mode on the first frame
    /// without input.
    /// </summary>
    public bool non_drag_mode;


    /// <summary>
    /// Start
    /// </summary>
    void Start () {
        float panel_height_at_size   = 320f;
        // For example, a bottom offset of -200 makes the collider 640 by 520 and accepts taps for
        // y from -200 to 320.
        float panel_level_offset_y =
            ui.hitofude_data.settings.get_panel_level_offset_y_bottom();

        //ボタンを画面いっぱいに広げる
        transform.localScale =
            new Vector3(640f,
                        panel_height_at_size - panel_level_offset_y,
                        1f);

        //タッチできる範囲を指定
        touch_range_y = 
            new Vector2(panel_level_offset_y,
                        panel_height_at_size);


    }
    void Update () {

        // Only the idle branch sets this; it decides whether a tap is sent this frame.
        bool is_clicked = false;
        if (is_repositioning_screen)
        {
            // Exact equality ends the animation. reposition_position_animation snaps to the target
            // once far enough, so equality is reached.
            if (V3_to_V2(touch_position.localPosition) != reposition_target_position)
            {
                move_objects (reposition_position_animation());
            }else
            {
                is_repositioning_screen = false;
                ui.is_repositioning_screen = false;
            }
       }else
        //タッチ操作 拡大状態確定
        if (is_pinch_started)
        {
            if (mouse_wheel_pinch_mode)
            {
                if (Input.GetAxis("Mouse ScrollWheel") != 0f || is_pinch_test)
                {
                    // Wheel deltas add up onto the scale that was current when the pinch started.
                    last_scale_factor_wheel = Input.GetAxis ("Mouse ScrollWheel") + last_scale_factor_wheel;

                    scale_objects(last_scale_factor_wheel);
                }else{
                    mouse_wheel_pinch_mode = false;
                    pinch_end();
                }
            }

            else if (Input.touchCount >=2)
            {
                // Scale follows the finger distance relative to the start. Fingers twice as far
                // apart as at pinch start ask for twice last_scale_factor, which scale_objects
                // then clamps.
                float finger_distance = (Input.GetTouch(0).position - Input.GetTouch(1).position).magnitude;
                scale_objects(last_scale_factor * finger_distance / base_scale_factor);
            }else
            {
                // Fewer than two fingers ends the pinch, which can start the recentering
                // animation.
                pinch_end();
            }
        
        }else if(non_drag_mode)
        {
            bool is_touched = false ;
            Vector2 touched_position = new Vector2(0f, 0f);
            if(Input.GetMouseButton(0)){
                is_touched = true;
                touched_position = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
            }
            // A single touch overrides the mouse position picked up just above.
            if(Input.touchCount == 1){
                is_touched = true;
                touched_position = Input.GetTouch(0).position;
            }
            if (Input.touchCount >=2)
            {
                is_touched = true;
                // pinch_start acts only when no pinch is running and two fingers are down.
                pinch_start();
            }

            if (ui.hitofude_data.settings.move_on_border)
            {
                // Edge scrolling applies only while zoomed in.
                if (touch_scale.localScale.x > 1f)
                {
                    Vector2 mouse_point_now       = screen_position_to_local_position(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    if (is_position_in_move_range(mouse_point_now))
                    {

                        // Pans toward the centre. A pointer at (300, 0) gives the direction (-1,
                        // 0), so the view moves left at move_speed_pixel_in_second, clamped by
                        // limit_move.
                        Vector2  now_to_center     = -mouse_point_now.normalized;
                        Vector2  margin_move       =  now_to_center * Time.deltaTime *
                            ui.hitofude_data.settings.move_speed_pixel_in_second;

                        //スクリーンの操作を行う
                        move_objects(limit_move(V3_to_V2(touch_position.localPosition),margin_move));
                    }
                }
            }

            if(is_touched){

                //UIのタッチ開始イベント
                ui.button_touch_panel_pressed(
                    adjust_position(screen_position_to_local_position(touched_position)));

            }else
            {
            }
            // Nothing else in this class turns the mode on. This line only keeps it while input
            // continues.
            non_drag_mode = is_touched;
        }
        //選択操作は、 拡大率 > 1 のときのみ操作する
        else if (is_drag_started)
        {
            bool is_touched = false ;
            if(Input.GetMouseButton(0)){
                is_touched = true;
            }
            if(Input.touchCount == 1){
                is_touched = true;
            }
            if (Input.touchCount >=2)
            {

                //ドラッグ操作をキャンセル
                is_touched = false;
                // A second finger cancels the drag in favour of a pinch. Because is_touched is
                // false, drag_end also runs in this frame.
                pinch_start();
            }
            if (is_touched)
            {

                Vector2 touch_point_now       = 
                    screen_position_to_local_position(new Vector2(Input.mousePosition.x, Input.mousePosition.y));

                // The offset is measured from the press point and added to the centre saved at
                // drag start, not built up frame by frame. For example, a drag started at (0, 0)
                // with centre (50, 0) and a pointer now at (30, 10) asks for (80, 10) before
                // clamping.
                Vector2 move_total_vector2         = touch_point_now - drag_start_position;
                Vector2 move_vector2               = limit_move(drag_start_center, move_total_vector2);

                //position
                move_objects(move_vector2);
            }else
            {
                //ドラッグ終了
                drag_end();
            }
        }else
        {
            Vector2 clicked_position = new Vector2(0f, 0f);
            // Holding a touch or the mouse sends a press on every frame, not only the first. The
            // mouse, when held, overrides the touch position.
            if (Input.touchCount== 1)
            {
                is_clicked = true;
                is_pinch_started = false;

                clicked_position = Input.GetTouch(0).position;

            }else if (Input.touchCount >= 2)
            {
                pinch_start();
            }
            if(Input.GetMouseButton(0)){
                is_clicked = true;
                clicked_position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            }
            // Any wheel movement, or a held mouse button in pinch-test mode, starts a wheel pinch
            // and cancels this frame's tap.
            if (
                ((Input.GetAxis ("Mouse ScrollWheel") != 0f) && !is_pinch_test) || 
                (is_pinch_test&& Input.GetMouseButton(0))) 
            {
				print ("scroll started");
                is_clicked = false;
                Vector2 touch_point_now = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

                pinch_start_position = screen_position_to_local_position(touch_point_now);
                pinch_start_center   = V3_to_V2(touch_position.localPosition);
                base_scale_factor = 1f;
                last_scale_factor = touch_scale.localScale.x;

                // The wheel branch scales from this value, so base_scale_factor and
                // last_scale_factor only feed the two-finger formula.
                last_scale_factor_wheel = touch_scale.localScale.x;

                is_pinch_started = true;
                mouse_wheel_pinch_mode = true;

                if (ui.hitofude_data.settings.is_pinch_test){
                    pinch_point.gameObject.SetActive(true);
                    //position
                    Vector2  point_position = 
                        adjust_position(
                            screen_position_to_local_position(touch_point_now));
                    // Keeps the marker's z so only its x and y follow the pointer.
                    Vector3  pinch_point_before_position =
                        pinch_point.point.transform.localPosition;
                    pinch_point.point.transform.localPosition = new Vector3( point_position.x,  point_position.y,  pinch_point_before_position.z);
                }


            }
            // Taps outside the touch range are dropped. Accepted taps are passed on in unzoomed
            // puzzle space through adjust_position.
            if (is_clicked && is_position_in_touch_range(screen_position_to_local_position(clicked_position))){
                    ui.button_touch_panel_pressed(
                        adjust_position(screen_position_to_local_position(clicked_position)));

            }
        }
    }
    //********************************************************
    //座標が 判定のパネルが動くことが出来る範囲の中にあるか
    //********************************************************
    public bool is_position_in_touch_range(Vector2 input_position){
        bool is_true = false;


        // All four bounds are inclusive.
        if (input_position.x >= touch_range_x.x && input_position.x <= touch_range_x.y &&
            input_position.y >= touch_range_y.x && input_position.y <= touch_range_y.y)
        {
            is_true = true;
        }

        return is_true;
    }
    public bool is_position_in_hitofude_range(Vector2 input_position){

        bool is_true = false;
        // Tests a square of the hitofude width centred on the origin; both axes use the same
        // range.
        Vector2 hitofude_touch_range_x = 
            new Vector2(-ui.hitofude_data.settings.get_hitofude_width()/2f, ui.hitofude_data.settings.get_hitofude_width()/2f);
        if (input_position.x >= hitofude_touch_range_x.x && input_position.x <= hitofude_touch_range_x.y &&
            input_position.y >= hitofude_touch_range_x.x && input_position.y <= hitofude_touch_range_x.y)
        {
            is_true = true;
        }
        
        return is_true;
    }

    //matome で move_on_border=  true を選択した場合に移動できる範囲
    public bool is_position_in_move_range(Vector2 input_position){

        if (!is_position_in_touch_range(input_position)){return false;}

        // Returns true in the border band: inside the touch range but outside a centred square.
        // For example, with width 600 and border_ratio 0.2 the square spans ±240, so (250, 0) lies
        // in the band and (100, 0) does not.
        float positioning_limit =
            ui.hitofude_data.settings.get_hitofude_width() *
            (1f - ui.hitofude_data.settings.border_ratio)/2f;
        Vector2 hitofude_touch_range_x = 
            new Vector2(-positioning_limit, positioning_limit);

        Vector2 hitofude_touch_range_y = 
            new Vector2(-positioning_limit, positioning_limit);        

        bool is_true = true;
        if (input_position.x >= hitofude_touch_range_x.x && input_position.x <= hitofude_touch_range_x.y &&
            input_position.y >= hitofude_touch_range_y.x && input_position.y <= hitofude_touch_range_y.y)
        {
            is_true = false;
        }
        
        return is_true;
    }


    //********************************************************
    //********************************************************
    //拡大縮小操作
    //********************************************************
    public void pinch_start()
    {
        //2本指タッチしていなければ実行しない
        if (!is_pinch_started && Input.touchCount >=2)
        {
            last_touch_position[0] = Input.GetTouch(0).position;
            last_touch_position[1] = Input.GetTouch(1).position;

            // The fingers' midpoint becomes the zoom anchor, together with the pan and scale
            // current at this moment.
            pinch_start_position = screen_position_to_local_position((last_touch_position[0] + last_touch_position[1])/2f);
            pinch_start_center = V3_to_V2(touch_position.localPosition);
            // The finger distance is the reference that Update divides later distances by to get
            // the scale ratio.
            base_scale_factor = ((last_touch_position[0] - last_touch_position[1]).magnitude + 0.001f /*0除算回避*/);
            last_scale_factor = touch_scale.localScale.x;

            is_pinch_started = true;

            //タッチ判定は中断
            ui.button_touch_panel_unpressed();

            //****************************************
 
            //操作判定点の表示
            if (ui.hitofude_data.settings.is_pinch_test){
                pinch_point.gameObject.SetActive(true);
                Vector2  point_position = 
                    adjust_position(
                        screen_position_to_local_position((last_touch_position[0] + last_touch_position[1])/2f));
                Vector3  pinch_point_before_position =
                    pinch_point.point.transform.localPosition;
                pinch_point.point.transform.localPosition = new Vector3( point_position.x,  point_position.y,  pinch_point_before_position.z);
            }
        }
        
    }

    public void pinch_end()
    {
        is_pinch_started = false;
        // With reposition_aftar_pinch off, the view stays where the pinch left it.
        if (ui.hitofude_data.settings.reposition_aftar_pinch)
        {
            reposition_screen_start();
        }
    }

    //********************************************************
    //画面再適用機能
    //********************************************************
    public void reposition_screen_start()
    {
        is_repositioning_screen = true;
        ui.is_repositioning_screen = true;
        reposition_start_position = V3_to_V2(touch_position.localPosition);
        // The target is the current position clamped into the allowed range for the current scale.
        // If the view is already inside, start equals target and Update ends the animation on the
        // next frame.
        reposition_target_position = limit_move(new Vector2(0, 0), reposition_start_position);
        seconds_from_reposition_screen_started = 0f;

        
    }
    //********************************************************
    //選択状態でのドラッグ操作
    //********************************************************
    public void drag_start()
    {
        //画面がドラッグされ始めた一瞬
        if (!is_drag_started)
        {
            // Only the first call of a drag records the start; later calls are ignored until
            // drag_end.
            drag_start_position = 
                screen_position_to_local_position(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            drag_start_center = V3_to_V2(touch_position.localPosition);
            is_drag_started = true;
        }
    }
    public void drag_end()
    {
        // Update's drag branch stops on the next frame; the pan reached so far stays.
        is_drag_started = false;
    }
    //********************************************************
    //スケールの考慮
    //********************************************************
    public Vector2 adjust_position(Vector2 input_position)
    {
        // Undoes the view transform by subtracting the pan and dividing by the scale. For example,
        // a pan of (100, 0) at scale 2 turns a tap at (140, 20) into (20, 10).
        return
            (input_position - V3_to_V2(touch_position.localPosition)
             ) / touch_scale.localScale.x;
    }
    public Vector2 scaled_position(Vector2 input_position)
    {
        // Removes the pan only, without dividing by the scale; not called in this class.
        return input_position- V3_to_V2(touch_position.localPosition);
    }
    public Vector2 V3_to_V2(Vector3 input_position)
    {
        return  new Vector2(input_position.x, input_position.y);
    }

    public void scale_objects(float input_scale_factor)
    {
        // Uses the anchor and centre saved at pinch start.
        scale_objects(pinch_start_position, pinch_start_center, last_scale_factor, input_scale_factor) ;
    }
    public void scale_objects(Vector2 input_position, Vector2 input_center, float input_last_scale_factor, float input_scale_factor)
    {


        if (ui.hitofude_data.settings.reposition_aftar_pinch)
        {
            //スケール適用

            float after_scale = input_scale_factor ;
            // Clamps the scale to the range from 1 to max_touch_scale, so the view never zooms out
            // below its normal size.
            if (after_scale <= 1f)
            {
                after_scale  = 1f;
            }
            else if  (after_scale  > ui.hitofude_data.settings.max_touch_scale)
            {
                after_scale  = ui.hitofude_data.settings.max_touch_scale;
            }

            //ポジション調整
            Vector2 after_position = input_position * (1f - after_scale / last_scale_factor) +
                input_center * after_scale/ last_scale_factor;
            ui.button_touch_panel_pinched(
                after_position,
                after_scale);        
        }
        else
        {
            //スケール適用
            float after_scale =input_scale_factor ;
            if (after_scale <= 1f)
            {
                after_scale  = 1f;
            }
            else if  (after_scale  > ui.hitofude_data.settings.max_touch_scale)
            {
                after_scale  = ui.hitofude_data.settings.max_touch_scale;
            }

            //ポジション調整
            Vector2 after_position =input_center + (input_position - input_center) * (1f - after_scale / last_scale_factor);
            ui.button_touch_panel_pinched(
                after_position,
                after_scale);
        }
    }

    public Vector2 reposition_position_animation()
    {     
        Vector2 new_position = reposition_start_position;

        // Time is added up from the start, so the offset is speed times elapsed time along a
        // straight line. For example, 200 units at 400 per second arrive after 0.5 s, snapped to
        // the target. A zero distance returns the target at once.
        seconds_from_reposition_screen_started = seconds_from_reposition_screen_started + Time.deltaTime;
        Vector2 reposition_move = (reposition_target_position - reposition_start_position).normalized *
            ui.hitofude_data.settings.move_speed_pixel_in_second * seconds_from_reposition_screen_started;

        if (reposition_move.magnitude >= (reposition_target_position - reposition_start_position).magnitude)
        {
            new_position = reposition_target_position;
        }else
        {
            new_position = reposition_start_position + reposition_move;
        }
        return     new_position;
    }
    //現在のスケールをベースに拡大縮小
    //感度などを適用せず、渡された座標、スケールを元に位置関係を調整する場合に使用
    public void move_objects(Vector2 input_position)
    {
        // Pans without changing the current scale.
        ui.button_touch_panel_pinched(input_position,
                                      touch_scale.localScale.x);
    }
    //渡されたピクセルの座標が　＋ー640,＋ー320 のどこにあるかを返す
    public Vector2 screen_position_to_local_position(Vector2 input_position)
    {
        // Both axes use 640/Screen.width, so x spans ±320 and y spans less on a landscape screen.
        return new Vector2((input_position.x - Screen.width/2) * (640f/Screen.width),
                           (input_position.y - Screen.height/2) * (640f/Screen.width));
    }
    /// <summary>
    /// 移動限界のリミット作成
    /// </summary>
    public Vector2 limit_move(Vector2 input_center, Vector2 input_move)
    {

        float new_move_x = input_move.x;
        float new_move_y = input_move.y;


        // The allowed range grows with zoom. At scale 1 it is zero, so the view cannot pan. At
        // scale 2 with width 600 and offset 0, x may range ±300, and the offset shifts the y
        // range.
        float hitofude_range = ui.hitofude_data.settings.get_hitofude_width()/2f;
        Vector2  hitofude_touch_range_x = 
            new Vector2(-hitofude_range, hitofude_range)
            * (touch_scale.localScale.x- 1);

        Vector2  hitofude_touch_range_y =
            (
                new Vector2(-hitofude_range, hitofude_range)
                - new Vector2(ui.hitofude_data.settings.get_hitofude_offset_y(),ui.hitofude_data.settings.get_hitofude_offset_y())
            ) * (touch_scale.localScale.x- 1);


        // Clamps the resulting position, not the move, separately per axis, and returns that
        // position.
        if (new_move_x + input_center.x < hitofude_touch_range_x.x)
        {
            new_move_x = hitofude_touch_range_x.x - input_center.x;
        }
        else if (new_move_x + input_center.x > hitofude_touch_range_x.y)
        {
            new_move_x = hitofude_touch_range_x.y - input_center.x;
        }

        if (new_move_y + input_center.y < hitofude_touch_range_y.x)
        {
            new_move_y = hitofude_touch_range_y.x - input_center.y;
        }
        else if (new_move_y + input_center.y > hitofude_touch_range_y.y)
        {
            new_move_y = hitofude_touch_range_y.y - input_center.y;
        }

        return  input_center
               + new Vector2(new_move_x, new_move_y);
    }
    /// <summary>
    /// Enables
    /// </summary>
    public void enable_touch_panel ()
    {
    }
    /// <summary>
    /// Disables
    /// </summary>
    public void disable_touch_panel ()
    {
        // Only disables the collider. Update reads Input directly and keeps running.
        box.enabled = false;
    }
    //******************************************************************
    private void OnPress (bool pressed)
    {
        //_pressedがPlayerにインプットしてその時何をするか
        if (pressed)
        {
            //_pressedがpressedされたとき拡大縮小をしていなければ
            if (ui.hitofude_data.settings.move_by_drag)
            {
                // A drag starts only if pinch test, non-drag mode and any running drag are all off
                // and the view is zoomed in. Update's drag branch then follows the pointer.
                if (!is_pinch_test && !non_drag_mode && !is_drag_started)
                if (touch_scale.localScale.x > 1f){

                    print ("drag:" + pressed);

                    //ドラッグ操作開始
                    drag_start();
                }

            }
        }
        else    //_pressedがpressedされていないとき
        {

        }
    }
}
