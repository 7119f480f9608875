// Stand-in for Unity's AudioClip (UnityEngine): a named length of silence; AudioClip.Create sets its samples and frequency.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; } = 44100;
        public int channels { get; private set; } = 1;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        public bool loadInBackground { get; set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }

        /// <summary>A clip of the given length in seconds, for the host's part and tests.</summary>
        public static AudioClip Create(string name, float lengthSeconds)
        {
            return Create(name, (int)System.Math.Round(lengthSeconds * 44100.0), 1, 44100, false);
        }
    }
}
