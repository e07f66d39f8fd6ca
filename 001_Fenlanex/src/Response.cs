namespace FenlaNex
{
    /// <summary>
    /// The server's JSON envelope: { "ApiResponse": { "Status": bool, "Message": "..." }, "DATA": {...} }.
    /// ApiResponse.Status is the success flag the services read.
    /// </summary>
    /// <typeparam name="T">Type of DATA</typeparam>
    public class Response<T>
    {
        /// <summary>
        /// Gets or sets the outer status. Services set it to false before a call; nothing reads it.
        /// </summary>
        public bool Status { get; set; }

        /// <summary>
        /// Gets or sets the server's status and message.
        /// </summary>
        public ApiResponseStatus ApiResponse { get; set; }

        /// <summary>
        /// Gets or sets the payload.
        /// </summary>
        public T DATA { get; set; }
    }

    /// <summary>
    /// The status part of the server's envelope.
    /// </summary>
    public class ApiResponseStatus
    {
        /// <summary>
        /// Gets or sets whether the server handled the request successfully.
        /// </summary>
        public bool Status { get; set; }

        /// <summary>
        /// Gets or sets the server's message.
        /// </summary>
        public string Message { get; set; }
    }
}
