namespace FenlaNex.Droid
{
    /// <summary>
    /// ServiceNameCode values of the service center removal services, as
    /// ViewModelDeInstallServices raises them.
    /// </summary>
    public static class ServiceCode
    {
        public const int DeviceRemovalConfiramationAndCompleteAPI = 17;
        public const int LastShippingInfoAPI = 18;
    }
}
