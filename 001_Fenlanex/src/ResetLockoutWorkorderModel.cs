/*
 * Pairs an empty request type with a response that reports whether a reset-lockout work order was
 * created, plus ids and an error message.
 */
using Newtonsoft.Json;

namespace FenlaNex
{
    public class ResetLockoutWorkorderModel
    {
    }


    /// <summary>
    /// Reset lockout workorder response model.
    /// </summary>
    public class ResetLockoutWorkorderResponseModel
    {
        public int CustomerID { get; set; }

        public int CustomerTransactionID { get; set; }

        public string ErrorMessage { get; set; }

        public bool IsWorkOrderCreated { get; set; }
    
    }





}
