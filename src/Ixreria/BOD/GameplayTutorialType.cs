namespace Ixreria.BOD
{
    /// <summary>
    /// An in-run tutorial; each name is the suffix of its term "Tutorial Gameplay &lt;name&gt;".
    /// </summary>
    public enum GameplayTutorialType
    {
        Launch,
        JumpCharge,
        SpringBoots
    }
}
