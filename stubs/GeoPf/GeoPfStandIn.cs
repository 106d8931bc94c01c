// Stand-in for the geocoding service that GeoPfApiService calls: answers its search on loopback
// from the small data file communes.csv shipped beside it.
using System.Globalization;
using System.Text;
using System.Threading.RateLimiting;

namespace GeoPf;

public static class GeoPfStandIn
{
    private record Row(string Type, string Name, string Postcode, string City, string[] Words);

    private static readonly string[] Types = ["municipality", "housenumber"];

    /// <summary>
    /// Builds the app; the setting RequestsPerSecond (50 unless given) bounds the requests of one
    /// second, the others get 429.
    /// </summary>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        int perSecond = builder.Configuration.GetValue("RequestsPerSecond", 50);
        builder.Services.AddRateLimiter(o =>
        {
            o.RejectionStatusCode = StatusCodes.Status429TooManyRequests;
            o.GlobalLimiter = PartitionedRateLimiter.Create<HttpContext, string>(_ => RateLimitPartition.GetFixedWindowLimiter("all",
                _ => new FixedWindowRateLimiterOptions { PermitLimit = perSecond, Window = TimeSpan.FromSeconds(1) }));
        });
        var app = builder.Build();
        app.UseRateLimiter();

        Row[] rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "communes.csv"))
            .Skip(1)
            .Select(l => l.Split(';'))
            .Select(c => new Row(c[0], c[1], c[2], c[3], Words($"{c[1]} {c[2]} {c[3]}")))
            .ToArray();

        app.MapGet("/geocodage/search", (string? q, string? type, int? limit, string? postcode, string? city) =>
        {
            if (q is null || q.Length < 3 || q.Length > 200 || !char.IsLetterOrDigit(q[0])
                || (type != null && !Types.Contains(type)))
            {
                return Results.BadRequest(new { code = 400, message = "Failed parsing query" });
            }
            string[] words = Words(q);
            string? cityKey = string.IsNullOrEmpty(city) ? null : Normalize(city);
            // The features hold only name, postcode and city, with no geometry and no score, in
            // the order of communes.csv. The real service's GeoJSON features also carry a point
            // geometry and a relevance score.
            var features = rows
                .Where(r => type == null || r.Type == type)
                .Where(r => string.IsNullOrEmpty(postcode) || r.Postcode == postcode)
                .Where(r => cityKey == null || Normalize(r.City) == cityKey)
                .Where(r => words.All(w => r.Words.Any(rw => rw.StartsWith(w, StringComparison.Ordinal))))
                .Take(limit ?? 10)
                .Select(r => new { type = "Feature", properties = new { name = r.Name, postcode = r.Postcode, city = r.City } });
            return Results.Json(new { type = "FeatureCollection", features });
        });
        return app;
    }

    /// <summary>
    /// Lower case without accents, so that "amie" meets "Amiens" and "evreux" meets "Évreux".
    /// </summary>
    private static string Normalize(string text)
    {
        var chars = text.Normalize(NormalizationForm.FormD)
            .Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark);
        return new string(chars.ToArray()).ToLowerInvariant();
    }

    private static string[] Words(string text) =>
        new string(Normalize(text).Select(c => char.IsLetterOrDigit(c) ? c : ' ').ToArray()).Split(' ', StringSplitOptions.RemoveEmptyEntries);
}
