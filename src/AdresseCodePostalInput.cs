/*
 * Postal-code field of the address form: it searches municipalities for the typed text, lists each
 * hit as postal code then city, and shows the postal code once chosen. Choosing a hit also copies
 * its city into the shared AdresseInputContainer value and calls SelectedCommuneChanged so the
 * other fields re-read it. Edits to the field go into the container's CodePostal, and container
 * notifications pull CodePostal back in and re-render.
 */
using com.evrivo.lib.BlazorComponents.FluentUI.Inputs.Adresse;
using com.evrivo.lib.BlazorComponents.FluentUI.Inputs.Adresse.internallib;
using com.evrivo.lib.BlazorComponents.Models.ComponentDatas;
using Microsoft.AspNetCore.Components;
using Microsoft.FluentUI.AspNetCore.Components;

public class AdresseCodePostalInput : ABaseAdresseInput
{
    protected override string Placeholder => "Code postal";
    protected internal override string? OptionValue(OptionItem<GeoPfDto> arg) => null;

    protected internal override string? OptionText(OptionItem<GeoPfDto> arg) => arg.Value.CodePostal;
    protected internal override RenderFragment? OptionTemplate(OptionItem<GeoPfDto> arg) => GetTemplate($"{arg.Value.CodePostal} {arg.Value.Ville}");

    protected internal override void SelectedOptionChanged(OptionItem<GeoPfDto>? option)
    {
        BoundValue = option?.Value?.CodePostal ?? "";

        if (AdresseInputContainer != null)
        {
            // A null option only empties this field; the container's city keeps its value.
            if (option != null)
            {
                AdresseInputContainer.Value.Ville = option.Value.Ville;
                AdresseInputContainer.SelectedCommuneChanged();
            }
        }
    }

    protected internal override async Task OnSearchTaskAsync(OptionsSearchEventArgs<OptionItem<GeoPfDto>> e)
    {
        e.Items = await Search(e.Text, ETypeRequete.Municipality);
    }

    protected internal override void OnBoundValueChanged(string value)
    {
        if (AdresseInputContainer != null) AdresseInputContainer.Value.CodePostal = value;
    }
    protected internal override void OnContainerValueChanged(object? sender, EventArgs e)
    {
        BoundValue = AdresseInputContainer?.Value.CodePostal;
        StateHasChanged();
    }
}
