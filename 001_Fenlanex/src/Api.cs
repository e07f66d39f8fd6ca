namespace FenlaNex
{
    using System;

    /// <summary>
    /// Where the REST API lives.
    /// </summary>
    public static class Api
    {
        /// <summary>
        /// The API's address without a trailing slash (every route starts with "/"): the
        /// environment variable FENLANEX_API_BASE_ADDRESS, or http://localhost:5080. Read once,
        /// when the class is first used.
        /// </summary>
        public static readonly string BASE_ADDRESS = GetBaseAddress();

        private static string GetBaseAddress()
        {
            string address = Environment.GetEnvironmentVariable("FENLANEX_API_BASE_ADDRESS");
            return string.IsNullOrEmpty(address) ? "http://localhost:5080" : address.TrimEnd('/');
        }
    }
}
