/*
 * Names the two currencies, Coins and Gems.
 */
namespace Ixreria.BOD
{
    public enum Currency
    {
        Coins,
        Gems
    }
}
