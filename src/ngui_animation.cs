using UnityEngine;
using System.Collections.Generic;

public class ngui_animation : MonoBehaviour {
	public List<Texture> animation_sprites = new List<Texture>();
	public int current_sprite = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Advances and then sticks on the last frame; repeated calls keep returning it. An empty list
	/// throws.
	/// </summary>
	public Texture get_next_sprite(){

		if(current_sprite < animation_sprites.Count - 1){
			current_sprite++;
		}

		return animation_sprites[current_sprite];
	}

	/// <summary>
	/// Does not reset current_sprite.
	/// </summary>
	public Texture get_first_sprite(){
		return animation_sprites[0];
	}
}
