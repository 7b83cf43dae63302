using System;

/// <summary>
/// Marks a field as a config field for the given context.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class CfgFieldAttribute : Attribute
{
    public readonly CfgFields.CfgContext context;

    public CfgFieldAttribute(CfgFields.CfgContext context)
    {
        this.context = context;
    }
}
