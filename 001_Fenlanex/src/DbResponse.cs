/*
 * Result codes for a database call: success is 1 and failed is 0.
 */
namespace FenlaNex
{
    public enum DbResponse
    {
        success = 1,
        failed = 0,
    }
}
