namespace FenlaNex.Droid
{
    /// <summary>
    /// OperationEventArgs.Opeartaion values the sign-up screen tells apart. SHOWALERT is the
    /// library's Operation.Validation, raised with a message to show.
    /// </summary>
    public enum VerbTypes
    {
        SHOWALERT = 0
    }
}
