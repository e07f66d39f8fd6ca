namespace Fenlanex
{
    using FenlaNex;

    /// <summary>
    /// Maps the account's three servicing flags to a filter. In wins over Out, and any other
    /// combination, including a null account, gives All.
    /// </summary>
    public class StateCritaria
    {
        #region private fields
        Account _account;
        #endregion
        #region public methods
        /// <summary>
        /// Check the specified account.
        /// </summary>
        /// <returns>The check.</returns>
        /// <param name="account">Account.</param>
        public State Check(Account account)
        {
            _account = account;
            // Order matters: the In test is checked first, so a combination matching both tests
            // resolves to In.
            if (IsDoesAllowInnerState())
            {
                return State.In;
            }
            else if (IsDoesAllowOuterState())
            {
                return State.Out;
            }
            else
            {
                return State.All;
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Does allow inner state.
        /// </summary>
        /// <returns><c>true</c>, if allow inner state was does.</returns>
        bool IsDoesAllowInnerState()
        {
            // In when only-in-state is set and either out-of-state is off, or out-of-state is on
            // without lease-state restrictions.
            if (_account != null && (!_account.DoesAllowOutOfStateServicing && _account.DoesAllowOnlyInStateServicing || 
                _account.DoesAllowOutOfStateServicing && _account.DoesAllowOnlyInStateServicing && !_account.DoesAllowServicingWithLeaseStateRestrictions))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does allow outer state.
        /// </summary>
        /// <returns><c>true</c>, if allow outer state was does, <c>false</c> otherwise.</returns>
        bool IsDoesAllowOuterState()
        {
            // Out needs out-of-state on, only-in-state off and lease-state restrictions on.
            if (_account != null && _account.DoesAllowOutOfStateServicing && !_account.DoesAllowOnlyInStateServicing && _account.DoesAllowServicingWithLeaseStateRestrictions)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
