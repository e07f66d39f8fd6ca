namespace FenlaNex.Droid
{
    /// <summary>
    /// One repair type of the vehicle maintenance spinner.
    /// </summary>
    public class RepairTypeModel
    {
        public string ReapiarTypeValue { get; set; }

        public bool IsSelected { get; set; }
    }
}
