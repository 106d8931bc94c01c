/*
 * Checks that AutocompleteSearch on an option list sets the arguments' Items to every option when
 * the text is blank. Otherwise it sets them to the options whose text contains the typed text,
 * ignoring case.
 */
using com.evrivo.lib.BlazorComponents.FluentUI;
using com.evrivo.lib.BlazorComponents.Models.ComponentDatas;
using Microsoft.FluentUI.AspNetCore.Components;
using Xunit;

namespace com.evrivo.lib.BlazorComponents.FluentUI.Tests;

public class OptionListBlazorHelperTests
{
    private static readonly OptionList<string> Towns = new[] { "Paris", "Lyon", "Cormeilles-en-Parisis" }
        .Select(t => new OptionItem<string> { Value = t, Text = t }).ToOptionList();

    /// <summary>
    /// For "par", both kept towns match only when case is ignored ("Paris",
    /// "Cormeilles-en-Parisis"), and "Lyon" drops out.
    /// </summary>
    [Theory]
    [InlineData("", new[] { "Paris", "Lyon", "Cormeilles-en-Parisis" })]
    [InlineData("par", new[] { "Paris", "Cormeilles-en-Parisis" })]
    public void AutocompleteSearchAnswersBlankWithAllAndElseTheCaseInsensitiveSubstrings(string text, string[] expected)
    {
        var args = new OptionsSearchEventArgs<OptionItem<string>> { Text = text };

        Towns.AutocompleteSearch(args);

        Assert.Equal(expected, args.Items!.Select(i => i.Text));
    }
}
