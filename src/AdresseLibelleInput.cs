/*
 * Street-label field of the address form: it searches house-number addresses and lists each as
 * label, postal code and city. Choosing one writes its postal code and city into the shared
 * container and raises SelectedCommuneChanged so the postal-code and city fields refresh. Edits go
 * into the container's Libelle, and container notifications pull Libelle back into the field.
 */
using com.evrivo.lib.BlazorComponents.FluentUI.Inputs.Adresse;
using com.evrivo.lib.BlazorComponents.FluentUI.Inputs.Adresse.internallib;
using com.evrivo.lib.BlazorComponents.Models.ComponentDatas;
using Microsoft.AspNetCore.Components;
using Microsoft.FluentUI.AspNetCore.Components;

public class AdresseLibelleInput : ABaseAdresseInput
{
    protected override string Placeholder => "Adresse";
    protected internal override string? OptionValue(OptionItem<GeoPfDto> arg) => null;
    protected internal override string? OptionText(OptionItem<GeoPfDto> arg) => arg.Value.Libelle;
    protected internal override RenderFragment? OptionTemplate(OptionItem<GeoPfDto> arg) => GetTemplate($"{arg.Value.Libelle} {arg.Value.CodePostal} {arg.Value.Ville}");

    protected internal override void SelectedOptionChanged(OptionItem<GeoPfDto>? option)
    {
        BoundValue = option?.Value?.Libelle ?? "";

        if (AdresseInputContainer != null)
        {
            if (option?.Value != null)
            {
                AdresseInputContainer.Value.CodePostal = option.Value.CodePostal;
                AdresseInputContainer.Value.Ville = option.Value.Ville;
                AdresseInputContainer.SelectedCommuneChanged();
            }
        }
    }

    protected internal override async Task OnSearchTaskAsync(OptionsSearchEventArgs<OptionItem<GeoPfDto>> e)
    {
        // The search is narrowed by the postal code and city already held in the container. An
        // extra option, built from the container's current values with Libelle set to this field's
        // bound value, is appended last. This keeps the text as entered selectable even when the
        // API returns no match.
        OptionList<GeoPfDto> opts = await Search(e.Text, ETypeRequete.Adresse, AdresseInputContainer!.Value);
        opts.Add(new OptionItem<GeoPfDto> { Value = new GeoPfDto(AdresseInputContainer.Value) { Libelle = BoundValue } });
        e.Items = opts;
    }
    
    protected internal override void OnBoundValueChanged(string value)
    {
        if (AdresseInputContainer != null) AdresseInputContainer.Value.Libelle = value;
    }
    protected internal override void OnContainerValueChanged(object? sender, EventArgs e)
    {
        BoundValue = AdresseInputContainer?.Value.Libelle;
        StateHasChanged();
    }
}
