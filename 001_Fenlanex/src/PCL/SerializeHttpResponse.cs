/*
 * Reads an HTTP response body as text and deserializes it into T using Json.NET.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace FenlaNex.PCL
{
   public static class SerializeHttpResponse<T>
    {
        public static async Task<T> Deserialize(HttpResponseMessage responseMessage)
        {
           // The text is parsed into a JToken and reformatted before deserializing, so a body that
           // is not valid JSON throws from JToken.Parse.
           return JsonConvert.DeserializeObject<T>(Newtonsoft.Json.Linq.JToken.Parse(await responseMessage.Content.ReadAsStringAsync()).ToString());
        }
    }
}
