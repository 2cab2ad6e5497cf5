// Stand-in for Unity's AudioSource (no Unity here): no sound; it keeps the clip, volume and whether it is playing (for the clip's length).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        [System.NonSerialized] bool playing;
        [System.NonSerialized] float end;

        public bool isPlaying => playing && clip && Time.unscaledTime < end;
        public void Play() { playing = true; end = Time.unscaledTime + (clip ? clip.length : 0); }
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip clip) { }
        void OnDisable() => playing = false;
    }
}
