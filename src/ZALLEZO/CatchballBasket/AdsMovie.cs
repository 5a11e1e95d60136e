/*
 * Plays a looping video clip on this object's RawImage while the public play flag is set, and
 * stops it when the flag is cleared or the object is disabled. Awake attaches a new VideoPlayer
 * and finds the RawImage on the same object. Update then prepares the clip, starts playback once
 * it is ready and calls GameManager's GameResult each time playback starts.
 */
using UnityEngine;

namespace ZALLEZO.CatchballBasket
{
    public class AdsMovie : MonoBehaviour
    {
        public bool play;
        public UnityEngine.Video.VideoClip video;

        private UnityEngine.Video.VideoPlayer player;
        private UnityEngine.UI.RawImage image;
        /// <summary>
        /// Set while Prepare is pending, so Update does not call Prepare again every frame before
        /// isPrepared turns true.
        /// </summary>
        bool isPreparing;

        private void Awake()
        {
            player = gameObject.AddComponent<UnityEngine.Video.VideoPlayer>();
            image = player.gameObject.GetComponent<UnityEngine.UI.RawImage>();

            // true:Awakeの開始時に動画を再生する
            player.playOnAwake = false;

            // 表示したい動画のファイル
            player.clip = video;

            // ループ再生
            player.isLooping = true;
        }

        private void OnDisable()
        {
            // Stop also drops a preparation under way, so the next play prepares again.
            isPreparing = false;
            player.Stop();
        }

        private void Update()
        {
            // The player's texture may still be null before preparation, so this assignment is
            // retried each frame until the image holds one.
            if (image.texture == null)
            {
                image.texture = player.texture;
            }
            if (play)
            {
                if (!player.isPrepared && !isPreparing)
                {
                    isPreparing = true;
                    player.Prepare();
                }

                if (!player.isPlaying && player.isPrepared)
                {
                    // 動画を再生
                    isPreparing = false;
                    player.Play();
                    GameManager.Instance2.GameResult();
                }
            }
            else
            {
                // 動画を停止
                isPreparing = false;
                player.Stop();
            }
        }
    }
}
