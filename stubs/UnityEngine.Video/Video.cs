// Stand-in for the engine's video player (UnityEngine.Video). There is no decoder: preparing
// makes a blank texture of the clip's frame, and playing runs until stopped.
namespace UnityEngine.Video
{
    public class VideoClip : Object { }

    public class VideoPlayer : Behaviour
    {
        public VideoClip clip;
        public bool isLooping;
        public bool playOnAwake = true;

        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public Texture texture { get; private set; }

        public void Prepare()
        {
            if (clip == null) return;
            texture = new Texture { name = clip.name };
            isPrepared = true;
        }

        public void Play()
        {
            if (!isPrepared) Prepare();
            isPlaying = isPrepared;
        }

        public void Stop()
        {
            isPlaying = false;
            isPrepared = false;
            texture = null;
        }
    }
}
