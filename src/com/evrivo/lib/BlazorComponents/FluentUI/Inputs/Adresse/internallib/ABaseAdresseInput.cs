/*
 * Base for address and city autocomplete inputs: it renders a FluentAutocomplete of GeoPfDto
 * options and leaves option text, value, template, search and selection handling to subclasses.
 * Typed text flows through BoundValue, which stores Value, notifies the subclass and raises
 * ValueChanged. Subclass searches go through Search, which cancels the previous request, queries
 * GeoPfApiService and keeps the HTTP status so the next render can outline the field. Inside an
 * AdresseInputContainer, the component listens to the container's Events from initialization until
 * disposal.
 */
using com.evrivo.lib.BlazorComponents.Helpers;
using com.evrivo.lib.BlazorComponents.Models.ComponentDatas;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FluentUI.AspNetCore.Components;
using System.Net;

namespace com.evrivo.lib.BlazorComponents.FluentUI.Inputs.Adresse.internallib;

public abstract class ABaseAdresseInput : ComponentBase, IDisposable
{
    [Inject]
    private GeoPfApiService GeoPfApiService { get; set; } = null!;

    [CascadingParameter(Name = AdresseInputContainer.CascadingValueAdresseInputContainer)]
    protected AdresseInputContainer? AdresseInputContainer { get; set; }

    [Parameter]
    public string? Style { get; set; }

    [Parameter]
    public string? Class { get; set; }

    [Parameter]
    public string Label { get; set; } = null!;

    [Parameter]
    public bool ReadOnly { get; set; }

    /// <summary>
    /// Value is set first so OnBoundValueChanged and the parent both see the new text; ValueChanged
    /// is started without waiting for it to finish.
    /// </summary>
    protected string BoundValue { get => Value!; set { Value = value; OnBoundValueChanged(value); ValueChanged.InvokeAsync(value); } }

    [Parameter]
    public string? Value { get; set; }

    [Parameter]
    public EventCallback<string> ValueChanged { get; set; }
    [Parameter]
    public bool Required { get; set; }

    /// <summary>
    /// Subclasses override this to change the hint shown in the empty field.
    /// </summary>
    protected virtual string Placeholder => "Ville";

    protected internal abstract string OptionValue(OptionItem<GeoPfDto> arg);
    protected internal abstract string OptionText(OptionItem<GeoPfDto> arg);
    protected internal abstract RenderFragment OptionTemplate(OptionItem<GeoPfDto> arg);
    protected internal abstract void SelectedOptionChanged(OptionItem<GeoPfDto> option);
    protected internal abstract Task OnSearchTaskAsync(OptionsSearchEventArgs<OptionItem<GeoPfDto>> e);
    protected internal abstract void OnBoundValueChanged(string value);
    protected internal abstract void OnContainerValueChanged(object? sender, EventArgs e);

    /// <summary>
    /// A 429 status gives an orange border and a 5px radius, and a 400 gives a red border with the
    /// same radius; any other status, or none, leaves only the caller's Style.
    /// </summary>
    private string? _style => new StyleBuilder(Style)
        .AddStyle("border", "1px solid #ffab70", _lastStatusCode == HttpStatusCode.TooManyRequests)
        .AddStyle("border", "1px solid #ff8888", _lastStatusCode == HttpStatusCode.BadRequest)
        .AddStyle("border-radius", "5px", _lastStatusCode is HttpStatusCode.BadRequest or HttpStatusCode.TooManyRequests)
        .Build();

    private string? _class => new CssBuilder(Class)
        .Build();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<FluentAutocomplete<OptionItem<GeoPfDto>>>(0);
        builder.AddComponentParameter(1, "Label", Label);
        builder.AddComponentParameter(2, "Multiple", false);
        builder.AddComponentParameter(3, "MaximumOptionsSearch", AdresseInputConfig.MaxApiElements);
        builder.AddComponentParameter(4, "Placeholder", Placeholder);
        builder.AddComponentParameter(5, "OptionText", new Func<OptionItem<GeoPfDto>, string>(OptionText));
        builder.AddComponentParameter(6, "OptionValue", new Func<OptionItem<GeoPfDto>, string>(OptionValue));
        builder.AddComponentParameter(7, "OptionTemplate", new RenderFragment<OptionItem<GeoPfDto>>(OptionTemplate));
        // The control keeps no selection of its own: no option is marked selected, and the visible
        // text comes from ValueText instead.
        builder.AddComponentParameter(8, "OptionSelected", new Func<OptionItem<GeoPfDto>, bool>(_ => false));
        builder.AddComponentParameter(9, "ShowOverlayOnEmptyResults", false);
        builder.AddComponentParameter(10, "OnOptionsSearch", EventCallback.Factory.Create<OptionsSearchEventArgs<OptionItem<GeoPfDto>>>(this, OnSearchTaskAsync));
        builder.AddComponentParameter(11, "ReadOnly", ReadOnly);
        builder.AddComponentParameter(12, "ImmediateDelay", AdresseInputConfig.Delay);
        builder.AddComponentParameter(13, "SelectedOptionChanged", EventCallback.Factory.Create<OptionItem<GeoPfDto>>(this, SelectedOptionChanged));
        builder.AddComponentParameter(14, "Value", "null");
        builder.AddComponentParameter(15, "SelectedOption", null);
        builder.AddComponentParameter(16, "AutoComplete", "off");
        builder.AddComponentParameter(17, "Style", _style);
        builder.AddComponentParameter(18, "Class", _class);
        builder.AddComponentParameter(19, "ValueText", BoundValue);
        // Each edit in the text box is written back through the BoundValue setter, so typing
        // reaches the subclass and the parent.
        builder.AddComponentParameter(20, "ValueTextChanged", EventCallback.Factory.CreateInferred(this, value => BoundValue = value, BoundValue));
        builder.AddComponentParameter(21, "Required", Required);
        builder.CloseComponent();
    }


    /// <summary>
    /// This source is replaced on each search, so only the latest request holds a live token.
    /// </summary>
    CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
    /// <summary>
    /// Stays null until a search returns a status or an HTTP error is caught.
    /// </summary>
    private HttpStatusCode? _lastStatusCode;

    protected override void OnInitialized()
    {
        // The handler is attached only when a container is cascaded.
        AdresseInputContainer?.Events += OnContainerValueChanged;
        base.OnInitialized();
    }

    protected internal async Task<OptionList<GeoPfDto>> Search(string query, ETypeRequete requeteType, AdresseContent? filter = null)
    {
        // Cancelling the previous request keeps a slower, older response from overwriting a newer
        // one; if that earlier call ends with TaskCanceledException, it returns its empty list.
        await _cancellationTokenSource.CancelAsync();
        _cancellationTokenSource = new CancellationTokenSource();

        // This empty list is what gets returned when the request is cancelled or fails.
        OptionList<GeoPfDto> items = new OptionList<GeoPfDto>();
        try
        {
            (_lastStatusCode, items) = await GeoPfApiService.Search(query, requeteType, filter, _cancellationTokenSource.Token);
        }
        catch (TaskCanceledException)
        {
        }
        catch (HttpRequestException e)
        {
            // No answer gives no suggestion and no status, so the last one's outline is cleared.
            _lastStatusCode = e.StatusCode;
        }
        return items;
    }

    public void Dispose()
    {
        // Without a container, OnInitialized attached nothing, so there is nothing to detach.
        if (AdresseInputContainer is null) return;
        AdresseInputContainer.Events -= OnContainerValueChanged;
    }

    /// <summary>
    /// Helper for subclasses' OptionTemplate: it wraps plain option text in a span.
    /// </summary>
    protected static RenderFragment GetTemplate(string content) => builder =>
    {
        builder.OpenElement(21, "span");
        builder.AddContent(22, content);
        builder.CloseElement();
    };
}
