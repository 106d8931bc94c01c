namespace com.evrivo.lib.BlazorComponents.Helpers;

/// <summary>
/// Builds a style attribute value from a starting style and the declarations whose condition holds.
/// </summary>
public class StyleBuilder
{
    private readonly List<string> _styles = new List<string>();

    public StyleBuilder(string? style = null)
    {
        style = style?.Trim().TrimEnd(';');
        if (!string.IsNullOrWhiteSpace(style)) _styles.Add(style);
    }

    public StyleBuilder AddStyle(string name, string value, bool when)
    {
        if (when) _styles.Add($"{name}: {value}");
        return this;
    }

    public string Build() => string.Join("; ", _styles);
}
