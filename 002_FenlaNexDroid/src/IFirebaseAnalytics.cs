using Android.Content;
using Android.Support.V7.App;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Analytics contract. One argument binds to the event-name overload, four to the event name
    /// with category, action and label, three to the category/action/label event, and seven to the
    /// purchase event.
    /// </summary>
    public interface IFirebaseAnalytics
    {
        void LogEvent(string eventName, string category = "", string action = "", string label = "");
        /// <summary>
        /// currency defaults to "$" when not given.
        /// </summary>
        void LogEvent(string category, string action, string label, string currency = "$", string value = "", string transactionId = "", string tax = "");
        void LogEvent(string category, string action, string label);
        void SetCurrentScreenName(AppCompatActivity context, string screenName, string className);
        void SetUserID(string id);
        void SetUserProperty(string propertyName, string propertyValue);
    }
}
