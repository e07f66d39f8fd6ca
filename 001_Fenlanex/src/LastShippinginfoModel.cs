/*
 * Declares an empty model class with no members.
 */
namespace Fenlanex
{
    public class LastShippinginfoModel
    {
    }
}
