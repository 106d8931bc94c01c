/*
 * One geocoding result, with JSON names mapped to French properties.
 */
using System.Text.Json.Serialization;

namespace com.evrivo.lib.BlazorComponents.FluentUI.Inputs.Adresse;

public class GeoPfDto
{
    [JsonPropertyName("name")]
    public string? Libelle { get; set; }
    [JsonPropertyName("postcode")]
    public string? CodePostal { get; set; }
    [JsonPropertyName("city")]
    public string? Ville { get; set; }

    public GeoPfDto()
    {
    }
    /// <summary>
    /// Copies an AdresseContent; a null content or null fields become empty strings, so no property
    /// is left null.
    /// </summary>
    public GeoPfDto(AdresseContent? content)
    {
        Libelle = content?.Libelle ?? "";
        CodePostal = content?.CodePostal ?? "";
        Ville = content?.Ville ?? "";
    }
}
