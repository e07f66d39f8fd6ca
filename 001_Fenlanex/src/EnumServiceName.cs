namespace FenlaNex
{
    /// <summary>
    /// Names the service a request or response belongs to.
    /// </summary>
    public enum EnumServiceName
    {
        Login,
        profile,
        Infotile,
        RecalInformation,
        RecalOrder,
        Dashboard,
        SertifiLease,
        CustomerLockout,
        UpdateCustomerLockout,
        LockoutFee,
        CalibrationDay,
        ResetLockoutWorkorder,
        ExtendLease,
        CustomerLease,
        CalibrationMessage,
        DeInstall,
        DeinstallUploadDocument,
        DeInstallDeviceRemovalConfiration,
        DeInstallLastShippingInfo,
        Payment,
        FcmNotificationToken,
    }
}
