/// <summary>
/// Holds only a name, which Scene.MenuItem passes to a menu's Init.
/// </summary>
public class DataNode
{
    public string Name;
}
