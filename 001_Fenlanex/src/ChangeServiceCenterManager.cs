/*
 * Selects service centers for an account by delegating to one IState strategy per State value. The
 * manager's constructor registers InnerState for In, OuterState for Out and AllState for All, and
 * GetStateList looks the strategy up by key. InnerState keeps centers whose StateCode equals the
 * account's regulatory state. OuterState keeps centers that match either the regulatory or the
 * lease state. Both pass the kept centers through AddressMananger, and both return null rather
 * than an empty list when nothing qualifies.
 */
namespace Fenlanex
{
    using FenlaNex;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Change service center manager.
    /// </summary>
    public class ChangeServiceCenterManager
    {
        #region Field
        /// <summary>
        /// Filled fresh in every manager; ChangeServiceCenterData builds a new manager for each
        /// lookup.
        /// </summary>
        readonly Dictionary<State, IState> stateDictionary = new Dictionary<State, IState>();
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Fenlanex.ChangeServiceCenterManager"/> class.
        /// </summary>
        public ChangeServiceCenterManager()
        {
            stateDictionary.Add(State.In, new InnerState());
            stateDictionary.Add(State.Out, new OuterState());
            stateDictionary.Add(State.All, new AllState());
        }
        #endregion

        #region public methods
        /// <summary>
        /// Gets the state list.
        /// </summary>
        /// <returns>The state list.</returns>
        /// <param name="stateCenters">State centers.</param>
        /// <param name="state">State.</param>
        /// <param name="account">Account.</param>
        public List<ServiceCenter> GetStateList(List<ServiceCenter> stateCenters, State state, Account account)
        {
            // Indexing throws KeyNotFoundException for a State with no entry; only In, Out and All
            // are registered.
            return stateDictionary[state].GetStateList(stateCenters, account);
        }
        #endregion
    }

    /// <summary>
    /// Innerstate.
    /// </summary>
    public class InnerState : IState
    {
        #region public methods
        public List<ServiceCenter> GetStateList(List<ServiceCenter> stateCenters, Account account)
        {
            // A null account throws here; an empty regulatory state or empty list returns null
            // without filtering.
            if (!string.IsNullOrEmpty(account.RegulatoryState) && stateCenters != null && stateCenters.Count > 0)
            {
                // Plain string equality, so a match is exact and case-sensitive.
                var innerStateList = stateCenters.Where(rc => rc.StateCode == account.RegulatoryState).ToList();
                if (innerStateList != null && innerStateList.Count > 0)
                {
                    // The address-formatted list replaces the filtered one and is what callers
                    // receive.
                    innerStateList = AddressMananger.SetChangesServiceCenterAddress(innerStateList);
                    return innerStateList;
                }
            }
            return null;
        }
        #endregion
    }

    /// <summary>
    /// Outerstate.
    /// </summary>
    public class OuterState : IState
    {
        #region public methods
        public List<ServiceCenter> GetStateList(List<ServiceCenter> stateCenters, Account account)
        {
            // Both the regulatory and the lease state must be present; if either is missing the
            // result is null.
            if (!string.IsNullOrEmpty(account.RegulatoryState) && !string.IsNullOrEmpty(account.LeaseState) && stateCenters != null && stateCenters.Count > 0)
            {
                // Example: regulatory state "A" and lease state "B" keep centers coded "A" or "B"
                // and drop all others.
                var outerStateList = stateCenters.Where(rc => rc.StateCode == account.RegulatoryState || rc.StateCode == account.LeaseState).ToList();
                if (outerStateList != null && outerStateList.Count > 0)
                {
                    outerStateList = AddressMananger.SetChangesServiceCenterAddress(outerStateList);
                    return outerStateList;
                }
            }
            return null;
        }
        #endregion
    }
}
