namespace FenlaNex
{
    /// <summary>
    /// A dashboard result that also carries the call's raw Response, passed from the services
    /// layer up to ViewModelDashboard, which casts it by ServiceNameCode.
    /// </summary>
    public class DashbordServiceOpeartaionEventArgs : DashbordOpeartaionEventArgs
    {
        /// <summary>
        /// Gets or sets the Response&lt;T&gt; of the call named by ServiceNameCode.
        /// </summary>
        public object ServiceResponse { get; set; }
    }
}
