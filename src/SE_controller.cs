/*
 * Plays short sound effects through the AudioSource on its object. play_audio maps an SE_list
 * value to one of four assigned clips and fires it with PlayOneShot, so effects can overlap,
 * unless mute is set. switch_mute flips that flag.
 */
using UnityEngine;

public class SE_controller : MonoBehaviour
{
    public enum SE_list
    {
        click, 
        clear,
        dot, 
        time_out
    }

    //************************
    public AudioClip click;
    public AudioClip clear;
    public AudioClip dot;
	public AudioClip time_out;

 
    public bool mute;


    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// Update
    /// </summary>
    void Update()
    {
    }



    /// <summary>
    /// 指定された効果音を再生する
    /// </summary>
    public void play_audio(SE_list input_SE)
	{
		if(!mute)
        {
            AudioClip SE = null;
			if(input_SE == SE_list.click){
				SE = click;
            }else if(input_SE == SE_list.clear){
                SE = clear;
            }else if(input_SE == SE_list.dot){
                SE = dot;
            }else if(input_SE == SE_list.time_out){
                SE = time_out;
			}


            // PlayOneShot leaves the source's own clip unchanged.
            audio.PlayOneShot(SE);
		}
	}
    /// <summary>
    /// Switch between sound on and sound off.
    /// </summary>
    public void switch_mute()
    {
		// Only flips the flag; an effect that is already playing keeps sounding.
		mute = !mute;
    }
}
