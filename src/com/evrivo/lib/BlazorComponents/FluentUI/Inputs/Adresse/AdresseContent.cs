/*
 * Address shared by the form's fields: label, postal code, city.
 */
namespace com.evrivo.lib.BlazorComponents.FluentUI.Inputs.Adresse;

public class AdresseContent
{
    public string? Libelle { get; set; }
    public string? CodePostal { get; set; }
    public string? Ville { get; set; }
}
