// Stand-in for the Unity engine: sound. Play prints one line in place of the speaker.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = lengthSamples / (float)frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        double endsAt = -1;

        /// <summary>Holds for the clip's length at its pitch, in real time.</summary>
        public bool isPlaying { get { return Engine.realTime < endsAt; } }

        public void Play()
        {
            if (clip == null) return;
            endsAt = Engine.realTime + clip.length / System.Math.Abs(pitch);
            Engine.Print(string.Format("[audio] {0} plays {1} at pitch {2} volume {3}", name, clip.name, pitch, volume));
        }

        public void Stop() { endsAt = -1; }
    }
}
