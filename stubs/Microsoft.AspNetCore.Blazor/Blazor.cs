// Stand-in for the early Blazor package's Microsoft.AspNetCore.Blazor namespace: the event
// argument type and the JSON helpers on HttpClient that the pages call, handed on to
// System.Net.Http.Json.
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Microsoft.AspNetCore.Blazor
{
    /// <summary>
    /// The arguments of a mouse event. The pages only name it as the type of their onclick
    /// handlers.
    /// </summary>
    public class UIMouseEventArgs : Microsoft.AspNetCore.Components.Web.MouseEventArgs
    {
    }

    public static class JsonHttpClientExtensions
    {
        /// <summary>
        /// Sends a GET to the URI and reads the JSON response body as T.
        /// </summary>
        public static Task<T> GetJsonAsync<T>(this HttpClient httpClient, string requestUri)
            => httpClient.GetFromJsonAsync<T>(requestUri);

        /// <summary>
        /// Sends the content as a JSON body with the given method to the URI.
        /// </summary>
        public static Task SendJsonAsync(this HttpClient httpClient, HttpMethod method, string requestUri, object content)
            => httpClient.SendAsync(new HttpRequestMessage(method, requestUri) { Content = JsonContent.Create(content) });
    }
}
