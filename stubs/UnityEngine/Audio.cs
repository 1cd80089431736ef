// Stand-in for Unity's AudioSource, AudioClip and AudioListener: settings and playing state, no sound.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public bool playOnAwake = true;
        public float volume = 1f;

        bool playing;

        // No clip has a length here, so a source plays once started.
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }

        // A clone plays on awake like a fresh source would.
        internal override void OnCloned() { playing = playOnAwake && clip != null; }
    }
}
