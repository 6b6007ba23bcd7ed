namespace Ixreria.BOD
{
    /// <summary>
    /// What an unlock opens; the name is the prefix of the unlock ID, e.g. "GameFeature_MainMenu".
    /// </summary>
    public enum GameUnlockableFeatureType
    {
        GameFeature,
        Enemy,
        Tutorial
    }
}
