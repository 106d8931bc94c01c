// Stand-in for the Hydra.Http package, which no registry serves: only the members that the library calls.
namespace Hydra.Http;

/// <summary>
/// Builds an HTTP request from a base URL, path segments and query parameters.
/// </summary>
public class RequestBuilder
{
    private readonly string _baseUrl;
    private readonly HttpMethod _method;
    private readonly List<string> _segments = new List<string>();
    private readonly List<string> _parameters = new List<string>();

    private RequestBuilder(string baseUrl, HttpMethod method)
    {
        _baseUrl = baseUrl.TrimEnd('/');
        _method = method;
    }

    public static RequestBuilder Create(string baseUrl, HttpMethod method) => new RequestBuilder(baseUrl, method);

    public RequestBuilder AddPath(params string[] segments)
    {
        _segments.AddRange(segments.Select(s => Uri.EscapeDataString(s.Trim('/'))));
        return this;
    }

    public RequestBuilder AddUrlParameters(string name, string value)
    {
        _parameters.Add($"{Uri.EscapeDataString(name)}={Uri.EscapeDataString(value)}");
        return this;
    }

    public HttpRequestMessage Build()
    {
        string url = string.Join("/", _segments.Prepend(_baseUrl));
        if (_parameters.Count > 0) url += "?" + string.Join("&", _parameters);
        return new HttpRequestMessage(_method, url);
    }
}
