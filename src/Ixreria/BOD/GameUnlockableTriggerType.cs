namespace Ixreria.BOD
{
    /// <summary>
    /// What makes an unlock happen.
    /// </summary>
    public enum GameUnlockableTriggerType
    {
        BeatDateX,
        CompleteTutorial,
        CompleteTitleLoading,
        GameplayResultScreen,
        GameplayHitWall
    }
}
