/*
 * Stores a component as a path under the part model: Parse and Write carry only the path, and Init
 * settles reference and path against the model root.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

namespace BalsaCore
{
  [Serializable]
  public class ModuleComponent : IConfigValue
  {
    public Component comp;
    public string compUrl = string.Empty;

    void IConfigValue.Parse(string s)
    {
      compUrl = s;
    }

    string IConfigValue.Write() => compUrl;

    public T Init<T>(Transform partModelTrf) where T : Component
    {
      if (comp != null)
      {
        compUrl = TransformUtil.GetRelativeTransformPath(comp.transform, partModelTrf);
      }
      else if (!string.IsNullOrEmpty(compUrl))
      {
        comp = partModelTrf.Find(compUrl);
      }
      else
      {
        comp = partModelTrf;
      }

      // The result comes from a fresh lookup by path, not from comp.
      return partModelTrf.Find(compUrl)?.GetComponent<T>();
    }
  }
}
