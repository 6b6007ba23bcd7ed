namespace Ixreria.BOD
{
    /// <summary>
    /// The kind of an AttributeConfig row.
    /// </summary>
    public enum AttributeType
    {
        None
    }
}
