/*
 * Holds fully qualified Java class name constants for APCPromo, its IAPCPromoListener interface
 * and the Unity player class.
 */
namespace Evmevan.BRIDATEC.Android
{
    public class BRIDATECUtils
    {
        public const string BRIDATECClassName = "com.evmevan.bridatec.APCPromo";
        public const string BRIDATECListenerClassName = "com.evmevan.bridatec.IAPCPromoListener";

        public const string UnityActivityClassName = "com.unity3d.player.UnityPlayer";
    }
}
