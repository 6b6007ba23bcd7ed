// Stand-in for UnityEngine's audio components: they record what plays; no sound is made.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1f;
    }
}
