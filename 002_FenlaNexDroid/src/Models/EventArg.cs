using System;

namespace FenlaNex.Droid
{
    /// <summary>
    /// The vehicle picked in the vehicle dialog: its name for display and the customer it belongs
    /// to.
    /// </summary>
    public class EventArg : EventArgs
    {
        public string VehicalName { get; set; }

        public int CustomerId { get; set; }
    }
}
