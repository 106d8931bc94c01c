/*
 * Extension that filters an OptionList for FluentAutocomplete searches by a case-insensitive
 * substring match on each option's Text.
 */
using com.evrivo.lib.BlazorComponents.Models.ComponentDatas;
using Microsoft.FluentUI.AspNetCore.Components;

namespace com.evrivo.lib.BlazorComponents.FluentUI;

public static class OptionListBlazorHelper
{
    public static void AutocompleteSearch<T>(this OptionList<T> optionList, OptionsSearchEventArgs<OptionItem<T>> eventArgs)
    {
        // Empty or whitespace-only text shows every option unfiltered.
        if (string.IsNullOrWhiteSpace(eventArgs.Text))
        {
            eventArgs.Items = optionList;
            return;
        }
        // Surrounding spaces are trimmed, so " par " matches the option text "Paris".
        string normalizedSearch = eventArgs.Text.Trim().ToLower();
        eventArgs.Items = optionList.Where(f => f.Text.Contains(normalizedSearch, StringComparison.CurrentCultureIgnoreCase));
    }
}
