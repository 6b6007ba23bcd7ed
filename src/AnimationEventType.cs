/// <summary>
/// The events that the splash clip raises through AnimationEventListener: WhiteScreen asks for
/// consent, SplashEnd ends the splash.
/// </summary>
public enum AnimationEventType
{
    WhiteScreen,
    SplashEnd
}
