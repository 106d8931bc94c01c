// Stand-in for the Hydra.Http package, which no registry serves: only the members that the library calls.
using System.Net.Http.Json;

namespace Hydra.Http.Extents;

public static class HttpResponseMessageExtension
{
    /// <summary>
    /// Reads the body as JSON with the web defaults (property names matched case-insensitively).
    /// </summary>
    public static Task<T?> ReadJsonContent<T>(this HttpResponseMessage response, CancellationToken token = default)
        => response.Content.ReadFromJsonAsync<T>(token);
}
