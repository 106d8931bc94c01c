namespace com.evrivo.lib.BlazorComponents.Models.ComponentDatas;

/// <summary>
/// The choices offered by a list input.
/// </summary>
public class OptionList<T> : List<OptionItem<T>>
{
    public OptionList()
    {
    }

    public OptionList(IEnumerable<OptionItem<T>> items) : base(items)
    {
    }
}

public static class OptionListExtension
{
    public static OptionList<T> ToOptionList<T>(this IEnumerable<OptionItem<T>> items) => new OptionList<T>(items);
}
