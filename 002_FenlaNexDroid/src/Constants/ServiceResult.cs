namespace FenlaNex.Droid
{
    /// <summary>
    /// OperationEventArgs.Result of a service reply, in the library's numbering.
    /// </summary>
    public enum ServiceResult
    {
        Success = 0,
        Failed = 1
    }
}
