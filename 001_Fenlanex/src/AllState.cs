/*
 * Fills FullAddress on each service center through AddressMananger and returns the same list, or
 * null when the input is null or empty.
 */
namespace Fenlanex
{
    using System.Collections.Generic;
    using FenlaNex;

    public class AllState : IState
    {
        public List<ServiceCenter> GetStateList(List<ServiceCenter> stateCenters,Account account)
        {
            if (stateCenters != null && stateCenters.Count > 0)
            {
                return AddressMananger.SetChangesServiceCenterAddress(stateCenters);
            }
            return null;
        }
    }
}
