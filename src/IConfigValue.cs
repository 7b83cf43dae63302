/// <summary>
/// A value that reads itself from, and writes itself to, a single config string.
/// </summary>
public interface IConfigValue
{
    void Parse(string s);
    string Write();
}
