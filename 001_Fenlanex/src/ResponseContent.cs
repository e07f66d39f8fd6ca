namespace FenlaNex
{
    using System.Net.Http;
    using System.Threading.Tasks;
    using FenlaNex.PCL;

    /// <summary>
    /// Reads API and token responses and turns them into ServiceEventArgs.
    /// </summary>
    /// <typeparam name="T">Type of the payload</typeparam>
    public static class ResponseContent<T>
    {
        /// <summary>
        /// Reads the body as the server's envelope Response&lt;T&gt;.
        /// </summary>
        /// <param name="responseMessage">The response.</param>
        /// <returns>The envelope.</returns>
        public static Task<Response<T>> ResponseContentAsync(HttpResponseMessage responseMessage)
        {
            return SerializeHttpResponse<Response<T>>.Deserialize(responseMessage);
        }

        /// <summary>
        /// Result 0 when the envelope's ApiResponse.Status is true, otherwise 1; Message is the
        /// server's message.
        /// </summary>
        /// <param name="response">The envelope.</param>
        /// <returns>The event args.</returns>
        public static ServiceEventArgs SetResponseResult(Response<T> response)
        {
            return new ServiceEventArgs
            {
                Message = response?.ApiResponse?.Message,
                Result = response?.ApiResponse?.Status == true ? 0 : 1
            };
        }

        /// <summary>
        /// Reads the flat OAuth token JSON (no envelope) as T; also used on a 400 body to get
        /// its error.
        /// </summary>
        /// <param name="responseMessage">The response.</param>
        /// <returns>The token response.</returns>
        public static Task<T> TokenResponseContentAsync(HttpResponseMessage responseMessage)
        {
            return SerializeHttpResponse<T>.Deserialize(responseMessage);
        }

        /// <summary>
        /// Result 0 when the token response has an access token and no error; otherwise Result 1
        /// with the error as message.
        /// </summary>
        /// <param name="response">The token response, an OAuthTokenResponseModel.</param>
        /// <returns>The event args.</returns>
        public static ServiceEventArgs SetTokenResponseResult(T response)
        {
            OAuthTokenResponseModel token = response as OAuthTokenResponseModel;
            if (token != null && !string.IsNullOrEmpty(token.Access_token) && string.IsNullOrEmpty(token.error))
            {
                return new ServiceEventArgs { Message = string.Empty, Result = 0 };
            }
            return new ServiceEventArgs { Message = token?.error ?? string.Empty, Result = 1 };
        }
    }
}
