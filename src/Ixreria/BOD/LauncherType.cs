namespace Ixreria.BOD
{
    /// <summary>
    /// A charging segment of the launcher. The name is its charging animation and sound; the value
    /// n gives the launch animation and sound "launch_0n", and the shake launchShake followed by n.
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
