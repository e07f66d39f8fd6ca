namespace FenlaNex.Droid
{
    /// <summary>
    /// Account.LastPaymentCCType codes of the card on file. Any other value, including 0, is shown
    /// as another card.
    /// </summary>
    public enum CardType
    {
        Visa = 1,
        MasterCard = 2,
        Discover = 3,
        Amex = 4
    }
}
