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
        float offset, started; // time = offset + (Time.time - started) while playing

        // No clip has a length here, so a source plays until Stop or Pause.
        public bool isPlaying { get { return playing; } }
        public float time
        {
            get { return playing ? offset + (Time.time - started) : offset; }
            set { offset = value; started = Time.time; }
        }

        // Resumes after Pause; otherwise (re)starts from the beginning.
        public void Play() { if (!paused) offset = 0f; playing = true; paused = false; started = Time.time; }
        public void Stop() { playing = paused = false; offset = 0f; }
        public void Pause() { if (playing) { offset = time; playing = false; paused = true; } }
        bool paused;

        // A clone plays on awake like a fresh source would.
        internal override void OnCloned() { playing = paused = false; offset = 0f; if (playOnAwake && clip != null) Play(); }
    }
}
