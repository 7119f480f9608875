// Stand-in for Unity's AudioListener (UnityEngine): the global volume and pause, held as values.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }

        static AudioListener()
        {
            Engine.OnReset += () =>
            {
                volume = 1f;
                pause = false;
            };
        }
    }
}
