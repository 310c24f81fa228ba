// Stand-in for Unity's audio: AudioSource and AudioClip. Nothing is heard; the source records
// what the scripts asked for so the host and tests can read it.
namespace UnityEngine
{
    public sealed class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>Host-side: the last clip given to PlayOneShot, and how often Play was called.</summary>
        public AudioClip lastOneShot { get; private set; }
        public int playCount { get; private set; }

        public void Play() { playCount++; isPlaying = clip != null; }
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
    }
}
