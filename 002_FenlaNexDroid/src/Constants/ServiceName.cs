namespace FenlaNex.Droid
{
    /// <summary>
    /// ServiceNameCode values of the device removal services, as ViewModelDeInstallServices
    /// raises them. They are constants so they can be switch labels.
    /// </summary>
    public static class ServiceName
    {
        public const int getCustomerDashboardInfoByUserID = 0;
        public const int createSertifiLeaseDocument = 6;
        public const int getDeinstallDeviceDetailsByInstallID = 15;
        public const int processUploadedDeInstall = 16;
        public const int updateDeInstallOrder = 19;
        /// <summary>
        /// No service raises this code or the next one.
        /// </summary>
        public const int getDeinstallAccountBalance = 21;
        public const int updateDeinstallWUniversalDocUploadOrder = 22;
    }
}
