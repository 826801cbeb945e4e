/*
 * Turns touches and mouse input into raycasts from the main camera, and passes any hit object that
 * carries hitofude_point_controller to hitofude_data.point_clicked. Touches count only in the
 * frame they begin, while the left mouse button fires every frame it is held and once more on
 * release.
 */
using UnityEngine;

public class touch_controller : MonoBehaviour {
	
	public hitofude_data_controller hitofude_data;
	
	public enum touch_event{
		Clicked,
		Mouse_Up,
	}
	
	void Start(){
		
	}
	
	void Update () {
	
		if(Input.touchCount > 0){
			for(int i = 0; i < Input.touchCount; i++){
				if( Input.touches[i].phase == TouchPhase.Began ){
					cast_ray( Input.touches[i].position , touch_event.Clicked );
		        }
			}
		}
		
	    if (Input.GetMouseButton (0)) {
			cast_ray( Input.mousePosition , touch_event.Clicked );
	    }

		if (Input.GetMouseButtonUp (0)) {
			cast_ray( Input.mousePosition , touch_event.Mouse_Up );
	    }
	    
	
	}
	
	private void cast_ray(Vector3 point, touch_event input_touch){
		Ray ray = Camera.main.ScreenPointToRay(point);
        RaycastHit hit;
        
        // Only the nearest collider along the ray is examined; a miss does nothing.
        if (Physics.Raycast(ray, out hit)) {
        	
        	if(input_touch == touch_event.Clicked){
        		click(hit.collider.gameObject);
        	}else if(input_touch == touch_event.Mouse_Up){
        		mouse_up(hit.collider.gameObject);
        		print("hit");
        	}
        }
        
	}
	
	private void click(GameObject hit){
		
		if(hit.GetComponent<hitofude_point_controller>() != null){
			hitofude_data.point_clicked(hit);
		}
		
	}
	
	private void mouse_up(GameObject hit){

		if(hit.GetComponent<hitofude_point_controller>() != null){
			hitofude_data.point_clicked(hit);
		}
		
	}
	
	public Vector3 prev;
	
	/// <summary>
	/// Draws a segment on the object named line from the previous point to this one, then stores
	/// this point as the start of the next segment.
	/// </summary>
	private void test(Vector3 point){
		
		hitofude_draw_controller.draw_line(GameObject.Find("line") , prev , point);
		prev = point;

	}
	
	
}
