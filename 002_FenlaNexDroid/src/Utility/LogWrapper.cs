namespace FenlaNex.Droid
{
    /// <summary>
    /// Writes the app's diagnostic messages to the Android log under one tag.
    /// </summary>
    public static class LogWrapper
    {
        const string TAG = "FenlaNex";

        public static void Info(string message)
        {
            Android.Util.Log.Info(TAG, message);
        }
    }
}
