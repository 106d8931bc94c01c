namespace com.evrivo.lib.BlazorComponents.Models.ComponentDatas;

/// <summary>
/// One choice of a list: the value it stands for and the text shown for it.
/// </summary>
public class OptionItem<T>
{
    public T? Value { get; set; }
    public string Text { get; set; } = "";
}
