/*
 * Notification type codes with explicit values that are not in declaration order; each number from
 * 1 to 20 is used once, and DUIContact, listed last, is 3. Convert by value, never by position.
 */
namespace FenlaNex
{
    public enum EnumNotificationType
    {
        RecalDue2Day = 1,
        RecalDue5Day = 2,
        Lease_Expired = 4,
        LockoutFail = 5,
        LockoutProgress = 6,
        Lockout_Success = 7,
        Install2DayPre = 8,
        InstallDay = 9,
        LockoutElert = 10,
        RecalMissed1DayPost = 18,
        RecalMissed2DayPost = 19,
        InstalledNowSignlease = 20,
        PaymentMissedPost1Day = 11,
        PaymentMissedPost3Day = 12,
        PaymentConfirmed = 13,
        PaymentDay = 14,
        PaymentDeclined = 15,
        Payment3DayPre = 16,
        NormalPayment3DayPre = 17,
        DUIContact = 3
    }
}
