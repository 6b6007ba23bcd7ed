namespace Ixreria.BOD
{
    /// <summary>
    /// The names are music item names of the AudioController.
    /// </summary>
    public enum Bgm
    {
        bgm_menu,
        bgm_game
    }
}
