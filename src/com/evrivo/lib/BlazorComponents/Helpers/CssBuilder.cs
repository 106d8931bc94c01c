namespace com.evrivo.lib.BlazorComponents.Helpers;

/// <summary>
/// Builds a class attribute value from a starting class and the classes added to it.
/// </summary>
public class CssBuilder
{
    private readonly List<string> _classes = new List<string>();

    public CssBuilder(string? cssClass = null)
    {
        if (!string.IsNullOrWhiteSpace(cssClass)) _classes.Add(cssClass.Trim());
    }

    public CssBuilder AddClass(string name)
    {
        _classes.Add(name);
        return this;
    }

    public string Build() => string.Join(" ", _classes);
}
