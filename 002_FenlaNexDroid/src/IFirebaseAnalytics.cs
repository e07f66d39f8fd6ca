using Android.Content;
using Android.Support.V7.App;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Analytics contract. The overloads differ only in optional string parameters, so a call site
    /// decides which one it binds to by the arguments it names.
    /// </summary>
    public interface IFirebaseAnalytics
    {
        void LogEvent(string eventName, string category = "", string action = "", string label = "");
        /// <summary>
        /// currency defaults to "$" when not given.
        /// </summary>
        void LogEvent(string category = "", string action = "", string label = "", string currency = "$", string value = "", string transactionId = "", string tax = "");
        void LogEvent(string category = "", string action = "", string label = "");
        void SetCurrentScreenName(AppCompatActivity context, string screenName, string className);
        void SetUserID(string id);
        void SetUserProperty(string propertyName, string propertyValue);
    }
}
