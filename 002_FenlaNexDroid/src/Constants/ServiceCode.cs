namespace FenlaNex.Droid
{
    /// <summary>
    /// ServiceNameCode values of the service center removal services, as
    /// ViewModelDeInstallServices raises them.
    /// </summary>
    public static class ServiceCode
    {
        public const int DeviceRemovalConfiramationAndCompleteAPI = (int)APIConstant.DeInstallDeviceRemovalConfiration;
        public const int LastShippingInfoAPI = (int)APIConstant.DeInstallLastShippingInfo;
    }
}
