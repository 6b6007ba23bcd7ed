namespace Ixreria.BOD
{
    /// <summary>
    /// A charging segment of the launcher. The name is its animation and sound; the value n gives
    /// the launch animation, sound and shake "launch_0n".
    /// </summary>
    [System.Serializable]
    public enum LauncherType
    {
        launcher_00,
        launcher_01,
        launcher_02,
        launcher_03
    }
}
