namespace Ixreria.BOD
{
    /// <summary>
    /// The names are I2 Localization language names.
    /// </summary>
    public enum Language
    {
        English
    }
}
