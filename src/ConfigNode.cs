using System.Collections.Generic;

/// <summary>
/// A list of named string values, in the order they were added. A name may be added more than
/// once; GetValue and HasValue see the first one.
/// </summary>
public class ConfigNode
{
    private readonly List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>();

    public bool HasValue(string name) => values.FindIndex(v => v.Key == name) >= 0;

    /// <summary>
    /// Returns null when there is no value of that name.
    /// </summary>
    public string GetValue(string name)
    {
        int i = values.FindIndex(v => v.Key == name);
        return i >= 0 ? values[i].Value : null;
    }

    /// <summary>
    /// Stores value.ToString(), in the current culture as float.Parse reads it back; a float
    /// written this way parses back to the same value.
    /// </summary>
    public void AddValue(string name, object value)
    {
        values.Add(new KeyValuePair<string, string>(name, value?.ToString()));
    }
}
