/*
 * Groups the address fields by cascading itself under a fixed name. Children write straight into
 * its shared AdresseContent. Its Events notify listeners when Value changes; the inputs'
 * OnContainerValueChanged methods have the matching handler signature and re-read their own field
 * from Value.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace com.evrivo.lib.BlazorComponents.FluentUI.Inputs.Adresse;

public class AdresseInputContainer:ComponentBase
{
    public const string CascadingValueAdresseInputContainer = "CascadingValueAdresseInputContainer";

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    #region Value
    private AdresseContent BoundValue
    {
        get
        {
            return Value;
        }
        set
        {
            Value = value;
            ValueChanged.InvokeAsync(value);
            Events?.Invoke(this, EventArgs.Empty);
        }
    }
    [Parameter]
    public AdresseContent Value { get; set; } = new AdresseContent();
    /// <summary>
    /// Gets or sets the event callback that will be invoked when the 'Value' is updated.
    /// </summary>
    [Parameter]
    public EventCallback<AdresseContent> ValueChanged { get; set; }
    internal event EventHandler? Events;
    #endregion

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<AdresseInputContainer>>(0);
        builder.AddComponentParameter(1, "Value", this);
        // With IsFixed the cascade never pushes updates, since the same instance is always passed.
        // Changes therefore reach the fields through Events rather than through re-cascading.
        builder.AddComponentParameter(2, "IsFixed", true);
        builder.AddComponentParameter(3, "Name", CascadingValueAdresseInputContainer);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(content => content.AddContent(5, ChildContent)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Raises Events first so every listening field re-reads Value, then re-renders the container
    /// and its child content.
    /// </summary>
    internal void SelectedCommuneChanged()
    {
        Events?.Invoke(this, EventArgs.Empty);
        StateHasChanged();
    }
}
