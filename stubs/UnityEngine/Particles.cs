// Stand-in for Unity's ParticleSystem: playing state and time, no particles.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        // Unity's default play-on-awake: a system is playing from creation until Stop or Pause.
        bool playing = true;
        float offset, started = Time.time; // time = offset + (Time.time - started) while playing

        public bool isPlaying { get { return playing; } }
        public float time { get { return playing ? offset + (Time.time - started) : offset; } }

        // Resumes after Pause; after Stop starts from 0.
        public void Play() { if (!playing) { started = Time.time; playing = true; } }
        public void Stop() { playing = false; offset = 0f; }
        public void Pause() { if (playing) { offset = time; playing = false; } }

        // A clone starts playing afresh, as an instantiated prefab would.
        internal override void OnCloned() { playing = true; offset = 0f; started = Time.time; }
    }
}
