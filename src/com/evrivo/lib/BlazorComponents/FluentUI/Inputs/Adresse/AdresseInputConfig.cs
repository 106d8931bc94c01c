/*
 * Static settings for address search: API base URL, a delay value and per-request result limit.
 */
namespace com.evrivo.lib.BlazorComponents.FluentUI.Inputs.Adresse;

public class AdresseInputConfig
{
    public static string GeopfUrl = @"https://data.geopf.fr";
    public static int Delay = 250;
    public static int MaxApiElements = 15;
}
