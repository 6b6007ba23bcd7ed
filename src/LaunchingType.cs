/// <summary>
/// The launch modes, in the order of the menu's buttons: LaunchingManager casts a button's index to it.
/// </summary>
public enum LaunchingType
{
    POWERMETER,
    ANGLES,
    POWERANGLE
}
