using System;

namespace BalsaCore
{
    /// <summary>
    /// Used to signal BalsaCore loader that a type requires manual initialization
    /// after assembly loading, by using BalsaAddonInit delegate.
    /// Useful when object depends from other object being initialized (or for post-loadup
    /// initialization order)
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface,
        Inherited = true)]
    public class FindMeWithAssemblyLoaderAttribute : System.Attribute
    {

    }
}
