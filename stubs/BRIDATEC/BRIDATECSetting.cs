// Stand-in for the BRIDATEC consent and cross-promotion SDK (Evmevan.BRIDATEC): its settings and constants.
namespace Evmevan.BRIDATEC
{
    public class BRIDATECDefine
    {
        public enum AnimationType { None, Fade, Slide, Zoom }
    }

    /// <summary>Settings the agent reads and writes; held in memory for the session.</summary>
    public static class BRIDATECSetting
    {
        public static BRIDATECDefine.AnimationType MoreGameAnimationType { get; set; }
        public static BRIDATECDefine.AnimationType InterstitialAnimationType { get; set; }
        public static bool isAutoCachedInterstitial { get; set; }
        public static bool isAutoCachedMoreGame { get; set; }
    }
}
