namespace FenlaNex.Droid
{
    /// <summary>
    /// One entry of a period spinner: the text shown (Day) and the value behind it. A disabled
    /// entry is shown but cannot be picked.
    /// </summary>
    public class DayModel
    {
        public string Day { get; set; }

        public string Value { get; set; }

        public bool IsSelected { get; set; }

        public bool IsDisable { get; set; }
    }
}
