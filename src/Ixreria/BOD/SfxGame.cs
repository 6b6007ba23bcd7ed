namespace Ixreria.BOD
{
    /// <summary>
    /// The names are sound item names of the AudioController.
    /// </summary>
    public enum SfxGame
    {
        bomb,
        buttonTap,
        coin_single,
        extraJump,
        jump,
        launch_powerLaunch,
        mcHeah,
        mcOuch,
        openLootbox,
        ready_perfectLaunch,
        slam_meteor,
        slam_normal,
        springBoots,
        springBoots_hit,
        swoosh
    }
}
