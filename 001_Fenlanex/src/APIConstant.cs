namespace FenlaNex
{
    /// <summary>
    /// Names the service a request or response belongs to; the number (Login 0 to
    /// FcmNotificationToken 20) is the ServiceNameCode of the dashboard events.
    /// </summary>
    public enum APIConstant
    {
        Login,
        PROFILE,
        INFO_TILES,
        RECAL_INFORMATION,
        RECAL_ORDER,
        Dashboard,
        GET_TOKEN_SERTIFI,
        CUSTOMER_LOCKOUT,
        UpdateCustomerLockout,
        LOCKOUT_FEE,
        CalibrationDay,
        RESET_LOCKOUT_WORKORDER,
        EXTEND_LEASE,
        CUSTOMER_LEASE,
        CALIBRATION_MESSAGE,
        DeInstall,
        DeinstallUploadDocument,
        DeInstallDeviceRemovalConfiration,
        DeInstallLastShippingInfo,
        Payment,
        FcmNotificationToken,
    }
}
