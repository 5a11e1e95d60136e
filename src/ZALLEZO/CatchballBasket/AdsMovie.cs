using UnityEngine;

namespace ZALLEZO.CatchballBasket
{
    /// <summary>
    /// Plays the clip into this object's RawImage; the RawImage must already be on the same
    /// GameObject or Update throws.
    /// </summary>
    public class AdsMovie : MonoBehaviour
    {
        public bool play;
        public UnityEngine.Video.VideoClip video;

        private UnityEngine.Video.VideoPlayer com;
        private UnityEngine.UI.RawImage con;
        bool isPreparing;

        private void Awake()
        {
            com = gameObject.AddComponent<UnityEngine.Video.VideoPlayer>();
            con = com.gameObject.GetComponent<UnityEngine.UI.RawImage>();

            // true:Awakeの開始時に動画を再生する
            com.playOnAwake = false;

            // 表示したい動画のファイル
            com.clip = video;

            // ループ再生
            com.isLooping = true;
        }

        private void OnDisable()
        {
            // Stop also drops a preparation under way, so the next play prepares again.
            isPreparing = false;
            com.Stop();
        }

        private void Update()
        {
            // The player's texture may not exist until prepared, so the image keeps retrying the
            // assignment each frame while it is empty.
            if (con.texture == null)
            {
                con.texture = com.texture;
            }
            if (play)
            {
                // isPreparing stops Prepare from being called again every frame while preparation
                // is still running.
                if (!com.isPrepared && !isPreparing)
                {
                    isPreparing = true;
                    com.Prepare();
                }

                // Since the clip loops, playback normally starts once per play session, so the
                // round result is shown once; Stop() clears isPlaying and a later start shows it
                // again.
                if (!com.isPlaying && com.isPrepared)
                {
                    // 動画を再生
                    isPreparing = false;
                    com.Play();
                    // Called right after Play(), so the result appears as soon as playback begins,
                    // not when the clip ends.
                    GameManager.Instance2.GameResult();
                }
            }
            else
            {
                // 動画を停止
                isPreparing = false;
                com.Stop();
            }
        }
    }
}
