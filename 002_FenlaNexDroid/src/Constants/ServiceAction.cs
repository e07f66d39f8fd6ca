namespace FenlaNex.Droid
{
    /// <summary>
    /// OperationEventArgs.Opeartaion values the payment screen tells apart. SignIn is the
    /// library's Operation.Service, which SignInViewModel raises for service replies.
    /// </summary>
    public enum ServiceAction
    {
        SignIn = 1
    }
}
