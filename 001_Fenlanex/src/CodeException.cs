/*
 * Two numeric codes, 21 and 22, one naming an exception and one an alert.
 */
namespace FenlaNex
{
    public enum CodeException
    {
        Exception = 21,
        Alert = 22,
    }
}
