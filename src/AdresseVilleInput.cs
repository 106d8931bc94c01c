/*
 * City field of the address form: it searches municipalities and lists each as postal code then
 * city. Choosing one fills the container's postal code and raises SelectedCommuneChanged. Edits go
 * into the container's Ville, and container notifications pull Ville back in. Unlike the other two
 * fields, it sets no placeholder of its own.
 */
using com.evrivo.lib.BlazorComponents.FluentUI.Inputs.Adresse;
using com.evrivo.lib.BlazorComponents.FluentUI.Inputs.Adresse.internallib;
using com.evrivo.lib.BlazorComponents.Models.ComponentDatas;
using Microsoft.AspNetCore.Components;
using Microsoft.FluentUI.AspNetCore.Components;

public class AdresseVilleInput : ABaseAdresseInput
{
    protected internal override string? OptionValue(OptionItem<GeoPfDto> arg) => null;

    protected internal override string? OptionText(OptionItem<GeoPfDto> arg) => arg.Value.Ville;
    protected internal override RenderFragment? OptionTemplate(OptionItem<GeoPfDto> arg) => GetTemplate($"{arg.Value.CodePostal} {arg.Value.Ville}");

    protected internal override void SelectedOptionChanged(OptionItem<GeoPfDto>? option)
    {
        BoundValue = option?.Value?.Ville ?? "";

        if (AdresseInputContainer != null)
        {
            // Only CodePostal is copied because the city is this field's own value; a null option
            // leaves the container's postal code unchanged.
            if (option?.Value != null)
            {
                AdresseInputContainer.Value.CodePostal = option.Value.CodePostal;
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
        if (AdresseInputContainer != null) AdresseInputContainer.Value.Ville = value;
    }
    protected internal override void OnContainerValueChanged(object? sender, EventArgs e)
    {
        BoundValue = AdresseInputContainer?.Value.Ville;
        StateHasChanged();
    }
}
