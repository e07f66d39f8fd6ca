/*
 * Numeric codes one to five naming the data-layer operations, save through clear.
 */
namespace FenlaNex
{
    public enum CodeDataLayer
    {
        Save = 1,
        Fetch = 2,
        Update = 3,
        Delete = 4,
        Clear = 5,
    }
}
