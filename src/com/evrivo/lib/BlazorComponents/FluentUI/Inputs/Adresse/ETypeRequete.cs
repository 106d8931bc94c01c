/*
 * Tells the search service whether a query looks up municipalities or addresses.
 */
namespace com.evrivo.lib.BlazorComponents.FluentUI.Inputs.Adresse;

public enum ETypeRequete
{
    Municipality = 0,
    Adresse = 1
}
