/*
 * Generic dropdown built on FluentAutocomplete over an OptionList. In single mode it binds Value;
 * in Multiple mode it binds Values. The active mode decides which selection is sent to the
 * autocomplete and which change callback acts, while the other path is ignored. Typed text filters
 * Items through AutocompleteSearch. Each accepted change updates the bound property, raises its
 * Changed callback for two-way binding, and then awaits OnChange.
 */
using com.evrivo.lib.BlazorComponents.Helpers;
using com.evrivo.lib.BlazorComponents.Models.ComponentDatas;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FluentUI.AspNetCore.Components;

namespace com.evrivo.lib.BlazorComponents.FluentUI.Inputs;

public class SelectInput<T>:ComponentBase where T : IComparable<T>
{
    #region Parameters
    [Parameter]
    public string? Label { get; set; }

    #region Value
    private T? BoundValue
    {
        get
        {
            return Value;
        }
        set
        {
            Value = value;
            ValueChanged.InvokeAsync(value);
        }
    }
    [Parameter]
    public T? Value { get; set; }
    /// <summary>
    /// Gets or sets the event callback that will be invoked when the 'Value' is updated.
    /// </summary>
    [Parameter]
    public EventCallback<T?> ValueChanged { get; set; }
    #endregion

    #region Values
    private IEnumerable<T>? BoundValues
    {
        get
        {
            return Values;
        }
        set
        {
            Values = value;
            ValuesChanged.InvokeAsync(value);
        }
    }
    [Parameter]
    public IEnumerable<T>? Values { get; set; }
    /// <summary>
    /// Gets or sets the event callback that will be invoked when the 'Values' is updated.
    /// </summary>
    [Parameter]
    public EventCallback<IEnumerable<T>?> ValuesChanged { get; set; }
    #endregion

    [Parameter]
    public string? Style { get; set; }

    [Parameter]
    public string? Class { get; set; }
    
    [Parameter]
    public bool Required { get; set; }

    [Parameter]
    public EventCallback OnChange { get; set; }

    [Parameter]
    public OptionList<T> Items { get; set; } = new OptionList<T>();

    [Parameter]
    public bool ReadOnly { get; set; } = false;

    [Parameter]
    public bool Multiple { get; set; } = false;

    [Parameter]
    public string LabelWidth { get; set; } = "10rem";

    [Parameter]
    public string? Placeholder { get; set; }
    [Parameter]
    public int MaximumSelectedOptions { get; set; } = int.MaxValue;
    #endregion

    #region Private Properties
    /// <summary>
    /// LabelWidth is only applied when a label exists. With the default, a labelled input gets
    /// --autocomplete-label-width: 10rem.
    /// </summary>
    private string GetStyle
    {
        get
        {
            return new StyleBuilder(Style)
                .AddStyle("--autocomplete-label-width", LabelWidth, Label != null)
                .Build();
        }
    }
    private string GetClass
    {
        get
        {
            return new CssBuilder(Class)
                .AddClass("fluent-input")
                .Build();
        }
    }

    /// <summary>
    /// Without a label, the inner input's label width is forced to zero so the field fills the
    /// space.
    /// </summary>
    private string GetInputStyle
    {
        get
        {
            return new StyleBuilder()
                .AddStyle("--label-width", "0px !important", Label == null)
                .Build();
        }
    }
    #endregion

    /// <summary>
    /// The wrapper div carries the class and style. Both the single and multiple selection
    /// parameters are always passed, and the Multiple flag decides which one the handlers honour.
    /// Option display text comes straight from each item's Text.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", GetClass);
        builder.AddAttribute(2, "style", GetStyle);
        builder.OpenComponent<FluentAutocomplete<OptionItem<T>>>(3);
        builder.AddComponentParameter(4, "Label", Label);
        builder.AddComponentParameter(5, "Placeholder", Placeholder);
        builder.AddComponentParameter(6, "Multiple", Multiple);
        builder.AddComponentParameter(7, "ReadOnly", ReadOnly);
        builder.AddComponentParameter(8, "Required", Required);
        builder.AddComponentParameter(9, "MaximumSelectedOptions", MaximumSelectedOptions);
        builder.AddComponentParameter(10, "OptionText", new Func<OptionItem<T>, string>(i => i.Text));
        builder.AddComponentParameter(11, "OnOptionsSearch", EventCallback.Factory.Create<OptionsSearchEventArgs<OptionItem<T>>>(this, Items.AutocompleteSearch));
        builder.AddComponentParameter(12, "SelectedOption", GetSelectedOption());
        builder.AddComponentParameter(13, "SelectedOptionChanged", EventCallback.Factory.Create<OptionItem<T>?>(this, OnSelectedOptionChanged));
        builder.AddComponentParameter(14, "SelectedOptions", GetSelectedOptions());
        builder.AddComponentParameter(15, "SelectedOptionsChanged", EventCallback.Factory.Create<IEnumerable<OptionItem<T>>>(this, OnSelectedOptionsChanged));
        builder.AddComponentParameter(16, "Style", GetInputStyle);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Single mode matches with Equals on the item value and returns the first hit. For example,
    /// with Value 3 and items valued 1, 3, 3, the first item valued 3 is selected; if nothing
    /// matches, nothing is selected.
    /// </summary>
    private OptionItem<T>? GetSelectedOption()
    {
        if (Multiple)
        {
            return null;
        }
        return Items.FirstOrDefault(i => i?.Value?.Equals(BoundValue) == true);
    }

    /// <summary>
    /// Clearing the selection sets Value to default(T), such as null or 0, before OnChange runs.
    /// </summary>
    private async Task OnSelectedOptionChanged(OptionItem<T>? option)
    {
        if (Multiple)
        {
            return;
        }

        BoundValue = option == null ? default : option.Value;
        await OnChange.InvokeAsync();
    }


    private IEnumerable<OptionItem<T>> GetSelectedOptions()
    {
        if (!Multiple)
        {
            return [];
        }
        // Multiple mode matches with CompareTo, so values that compare equal count as selected
        // even if they are different instances; an option whose value is null matches a null value.
        return Items.Where(i => BoundValues != null && BoundValues.Any(v => Comparer<T>.Default.Compare(i.Value, v) == 0));
    }

    /// <summary>
    /// The selected items' values replace Values wholesale, and Values is built lazily from
    /// optionItems. OnChange runs after ValuesChanged has been raised.
    /// </summary>
    private async Task OnSelectedOptionsChanged(IEnumerable<OptionItem<T>> optionItems)
    {
        if (!Multiple)
        {
            return;
        }
        BoundValues = optionItems.Select(i => i.Value!);
        await OnChange.InvokeAsync();
    }
}
