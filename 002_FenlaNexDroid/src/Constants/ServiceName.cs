namespace FenlaNex.Droid
{
    /// <summary>
    /// ServiceNameCode values of the device removal services, as ViewModelDeInstallServices
    /// raises them. They are constants so they can be switch labels.
    /// </summary>
    public static class ServiceName
    {
        public const int getCustomerDashboardInfoByUserID = (int)APIConstant.Login;
        public const int createSertifiLeaseDocument = (int)APIConstant.GET_TOKEN_SERTIFI;
        public const int getDeinstallDeviceDetailsByInstallID = (int)APIConstant.DeInstall;
        public const int processUploadedDeInstall = (int)APIConstant.DeinstallUploadDocument;
        public const int updateDeInstallOrder = (int)APIConstant.Payment;
        /// <summary>
        /// No service raises this code or the next one.
        /// </summary>
        public const int getDeinstallAccountBalance = 21;
        public const int updateDeinstallWUniversalDocUploadOrder = 22;
    }
}
