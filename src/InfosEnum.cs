/// <summary>
/// Enums and the abstract descriptor for a style or data entry: Style looks values up by the
/// descriptor's Name, and each subclass states its entry kind, class name and menu type.
/// </summary>
public enum EnumerationType { Style, Data }

public enum MenuType { MenuItem }

public enum InfosType { String, Integer, Color, Image }

public enum Template { Albatre }

public abstract class InfosEnum
{
    public string Name;
    public InfosType Type;
    public string Description;
    public Template Template;

    protected InfosEnum(string pName, InfosType pType, string pDesc, Template pTemplate)
    {
        Name = pName;
        Type = pType;
        Description = pDesc;
        Template = pTemplate;
    }

    public abstract EnumerationType GetEnumType();

    public abstract string GetRefClassName();

    public abstract MenuType GetMenuType();
}
