/*
 * Declares an empty model class that carries no data.
 */
namespace Fenlanex
{
    public class CustomerLeaseModel
    {
    }
}
