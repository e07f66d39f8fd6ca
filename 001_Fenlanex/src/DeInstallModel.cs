/*
 * Holds a state code and three boolean flags as a plain data model.
 */
namespace Fenlanex
{
    public class DeInstallModel
    {
        public bool IsStateApproved { get; set; }

        public string StateCode { get; set; }
        
        public bool IsVoluntary { get; set; }

        public bool IsLeaseSigned { get; set; }
    }
}
