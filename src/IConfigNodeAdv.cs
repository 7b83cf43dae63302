/// <summary>
/// An object that loads itself from, and saves itself into, the values of a ConfigNode.
/// </summary>
public interface IConfigNodeAdv
{
    void Load(ConfigNode node, CfgFields.CfgContext context);
    void Save(ConfigNode node, CfgFields.CfgContext context);
}
