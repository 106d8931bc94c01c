/*
 * Queries the public geocoding search endpoint and turns its JSON features into an OptionList of
 * GeoPfDto. Search returns a pair: the HTTP status, or null when no request was sent, and the
 * options. Failures yield an empty list rather than an exception. The request type picks
 * municipality or house-number search, and an optional AdresseContent narrows results by postal
 * code and city.
 */
using Hydra.Http;
using Hydra.Http.Extents;
using System.Net;
using com.evrivo.lib.BlazorComponents.Models.ComponentDatas;
using System.Net.Http;

// ReSharper disable InconsistentNaming

namespace com.evrivo.lib.BlazorComponents.FluentUI.Inputs.Adresse;

internal class GeoPfApiService
{
    // One client for every scope, so each circuit does not open sockets of its own.
    private static readonly HttpClient _httpClient = new HttpClient();
    private class GeoPfResponse
    {
        public List<GeoPfFeature> Features { get; set; } = new List<GeoPfFeature>();
        
    }

    private class GeoPfFeature
    {
        public GeoPfDto Properties { get; set; } = null!;
    }

    internal async Task<Tuple<HttpStatusCode?, OptionList<GeoPfDto>>> Search(string query, ETypeRequete requeteType, AdresseContent? filter, CancellationToken token = default)
    {
        // Queries under three characters after trimming are not sent. For example, "ab " trims to
        // length 2 and returns a null status with an empty list.
        if (string.IsNullOrEmpty(query) || query.Trim().Length < 3)
        {
            return new Tuple<HttpStatusCode?, OptionList<GeoPfDto>>(null, new OptionList<GeoPfDto>());
        }

        RequestBuilder r = GetGeopfApiRequestBuilder()
                                .AddUrlParameters("q", query);
        
        switch (requeteType)
        {
            case ETypeRequete.Municipality:
                r.AddUrlParameters("type", "municipality");
                break;
            case ETypeRequete.Adresse:
                r.AddUrlParameters("type", "housenumber");
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(requeteType), requeteType, null);
        }
        // Only non-empty filter fields are added. With CodePostal set and Ville empty, the request
        // gets postcode but no city parameter.
        if (filter != null)
        {
            if (!string.IsNullOrEmpty(filter.CodePostal))
            {
                r.AddUrlParameters("postcode", filter.CodePostal);
            }
            if (!string.IsNullOrEmpty(filter.Ville))
            {
                r.AddUrlParameters("city", filter.Ville);
            }
        }
        
        var response = await _httpClient.SendAsync(r.Build(), token);
        // A non-success status is handed back with an empty list, so callers can tell an API error
        // from a real empty result.
        if (!response.IsSuccessStatusCode)
        {
            return new Tuple<HttpStatusCode?, OptionList<GeoPfDto>>(response.StatusCode, new OptionList<GeoPfDto>());
        }

        var responseContent = await response.ReadJsonContent<GeoPfResponse>(token) ?? new GeoPfResponse();

        // A body without a features array becomes an empty sequence. Each option's Text defaults
        // to the postal code, while the inputs choose their own display text.
        var list = (responseContent.Features ?? new List<GeoPfFeature>()).Select(static f => f.Properties);

        OptionList<GeoPfDto> result = list.Select(static f => new OptionItem<GeoPfDto>
        {
            Value = f,
            Text = f.CodePostal
        }).ToOptionList();

        return new Tuple<HttpStatusCode?, OptionList<GeoPfDto>>(response.StatusCode, result);
    }

    /// <summary>
    /// Parameters every request shares: result limit taken from AdresseInputConfig.MaxApiElements
    /// (15 unless changed), address index, no geometry, and autocomplete on.
    /// </summary>
    private static RequestBuilder GetGeopfApiRequestBuilder()
    {
        return RequestBuilder.Create(AdresseInputConfig.GeopfUrl, HttpMethod.Get)
                        .AddPath("geocodage", "search")
                        .AddUrlParameters("limit", AdresseInputConfig.MaxApiElements.ToString())
                        .AddUrlParameters("index", "address")
                        .AddUrlParameters("returntruegeometry", "false")
                        .AddUrlParameters("autocomplete", "1")
            ;
    }
}
