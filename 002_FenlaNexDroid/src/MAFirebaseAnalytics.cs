/*
 * Wraps one FirebaseAnalytics instance, taken from the context in the constructor, behind the
 * IFirebaseAnalytics methods; each call forwards to it at once, and the class keeps no other
 * state. The three event overloads all build their parameters with CreateBundle, so each event
 * starts from the same optional category, action and label keys. The purchase overload then adds
 * the commerce keys before sending under Firebase's purchase event name.
 */
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Firebase.Analytics;

namespace FenlaNex.Droid
{
    /// <summary>
    /// IFirebaseAnalytics over Firebase Analytics. Category/action/label events are sent as one
    /// event named custom_event with those three as parameters; empty values are left out.
    /// </summary>
    public class MAFirebaseAnalytics : IFirebaseAnalytics
    {
        const string CustomEventName = "custom_event";
        const string ParamCategory = "category";
        const string ParamAction = "action";
        const string ParamLabel = "label";

        readonly FirebaseAnalytics _firebaseAnalytics;

        public MAFirebaseAnalytics(Context context)
        {
            _firebaseAnalytics = FirebaseAnalytics.GetInstance(context);
        }

        /// <summary>
        /// Sends the named event, with category, action and label when given.
        /// </summary>
        public void LogEvent(string eventName, string category = "", string action = "", string label = "")
        {
            _firebaseAnalytics.LogEvent(eventName, CreateBundle(category, action, label));
        }

        /// <summary>
        /// Sends the purchase event. The strings are passed as given, nothing is parsed.
        /// </summary>
        public void LogEvent(string category, string action, string label, string currency = "$", string value = "", string transactionId = "", string tax = "")
        {
            Bundle bundle = CreateBundle(category, action, label);
            // These four keys are put on every call, even when their string is empty, unlike the
            // three keys CreateBundle may skip.
            bundle.PutString(FirebaseAnalytics.Param.Currency, currency);
            bundle.PutString(FirebaseAnalytics.Param.Value, value);
            bundle.PutString(FirebaseAnalytics.Param.TransactionId, transactionId);
            bundle.PutString(FirebaseAnalytics.Param.Tax, tax);
            _firebaseAnalytics.LogEvent(FirebaseAnalytics.Event.EcommercePurchase, bundle);
        }

        /// <summary>
        /// A call with exactly three strings binds here rather than to an overload with optional
        /// parameters, because C# prefers the candidate that needs no defaults filled in. Likewise,
        /// four strings bind to the eventName overload. So the purchase overload is reached only
        /// with five or more arguments, or with a named one such as currency.
        /// </summary>
        public void LogEvent(string category, string action, string label)
        {
            _firebaseAnalytics.LogEvent(CustomEventName, CreateBundle(category, action, label));
        }

        public void SetCurrentScreenName(AppCompatActivity context, string screenName, string className)
        {
            _firebaseAnalytics.SetCurrentScreen(context, screenName, className);
        }

        public void SetUserID(string id)
        {
            _firebaseAnalytics.SetUserId(id);
        }

        public void SetUserProperty(string propertyName, string propertyValue)
        {
            _firebaseAnalytics.SetUserProperty(propertyName, propertyValue);
        }

        /// <summary>
        /// Example: ("Menu", "", null) gives a bundle holding only category = Menu; three empty
        /// values give an empty bundle, and the event goes out with no parameters.
        /// </summary>
        Bundle CreateBundle(string category, string action, string label)
        {
            Bundle bundle = new Bundle();
            if (!string.IsNullOrEmpty(category))
            {
                bundle.PutString(ParamCategory, category);
            }
            if (!string.IsNullOrEmpty(action))
            {
                bundle.PutString(ParamAction, action);
            }
            if (!string.IsNullOrEmpty(label))
            {
                bundle.PutString(ParamLabel, label);
            }
            return bundle;
        }
    }
}
