namespace Ixreria.BOD
{
    /// <summary>
    /// A part of the game that an unlock opens; None leaves a button ungated.
    /// </summary>
    public enum GameFeature
    {
        None,
        MainMenu,
        Gameplay,
        AirdropAdsOffer
    }
}
