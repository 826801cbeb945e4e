/*
 * Plays a background music clip through the AudioSource on this object and records whether it is
 * playing in state. Start asks set_play_BGM for the first track. set_play_BGM stops any music that
 * is playing, assigns the clip with set_BGM and starts it through play_audio. play_audio does
 * nothing while mute is on or no clip is assigned. switch_mute flips mute, then either stops the
 * music or resumes it through play_BGM.
 */
using UnityEngine;

namespace ESCAPE.AUDIO
{
    public class BGM_controller : MonoBehaviour
    {
        public enum BGM_list
        {
            first
        }
        public enum BGM_state
        {
            play, 
            stop
        }
        //************************
        public AudioClip BGM;
        public bool mute;
        /// <summary>
        /// Kept in step by play_audio and stop_BGM; set_play_BGM and play_BGM choose their branch
        /// by reading it.
        /// </summary>
        public BGM_state state;

        /// <summary>
        /// Start
        /// </summary>
        void Start()
        {
            // ゲーム開始時にはじめにやる部分。
            set_play_BGM(BGM_list.first);
        }

        /// <summary>
        /// Update
        /// </summary>
        void Update()
        {
        }

        /// <summary>
        /// BGM をセットして再生する
        /// </summary>
        public void set_play_BGM(BGM_list input_BGM)
        {
            // Both branches end with set_BGM and then play_audio. The play branch only adds a stop
            // first, so the old clip is halted before the new one is assigned.
            if (state == BGM_controller.BGM_state.stop)
            {
                set_BGM(input_BGM);
                play_audio();
            }
            else if (state == BGM_controller.BGM_state.play)
            {
                stop_BGM();
                set_BGM(input_BGM);
                play_audio();
            }
        }
        /// <summary>
        /// play_audio
        /// </summary>
        public void play_BGM()
        {
            // Only resumes from stop; a call while already playing changes nothing. state is set
            // to play before play_audio checks mute.
            if (state == BGM_controller.BGM_state.stop)
            {
                state = BGM_controller.BGM_state.play;
                //ゲーム再開時。中断前の音楽をリスタート。
                play_audio();
            }
        }
        /// <summary>
        /// play_audio
        /// </summary>
        public void play_audio()
        {
            // With mute on or no clip assigned, neither the sound nor state changes.
            if (!mute && audio.clip != null)
            {
                state = BGM_controller.BGM_state.play;
                //ゲーム再開時。中断前の音楽をリスタート。
                audio.Play();
            }
        }
        /// <summary>
        /// Stop background
        /// </summary>
        public void stop_BGM()
        {
            state = BGM_controller.BGM_state.stop;
            // Stopping does not clear the clip, so play_BGM can restart the same track later.
            audio.Stop();
        }
        /// <summary>
        /// Switch between sound on and sound off.
        /// </summary>
        public void switch_mute()
        {
            mute = !mute;
            if (mute)
            {
                stop_BGM();
            }
            else
            {
                play_BGM();
            }
        }
        public void set_BGM(BGM_list input_BGM)
        {
            // first is the only value defined; any other value would leave the current clip
            // unchanged.
            if (input_BGM == BGM_list.first)
            {
                audio.clip = BGM;
            }
        }

    }
}
