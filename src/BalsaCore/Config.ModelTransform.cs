/*
 * Ties a Transform in a model to a path string so config text can name it: Parse and Write handle
 * only the path, Init resolves it against the model root, and the remaining members forward
 * straight to the resolved Transform. Init, or a reference set beforehand, must come first,
 * because every wrapper dereferences the field directly.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

namespace BalsaCore
{
  [Serializable]
  public class ModelTransform : IConfigValue
  {
    public Transform transform;
    public string transformUrl = string.Empty;

    public ModelTransform() { }
    public void Parse(string s)
    {
      transformUrl = s;
    }
    public string Write() => transformUrl;

    public Transform Init(Transform modelTransform)
    {
      // An existing reference wins: the path is rewritten from it, so a stale path is replaced
      // rather than followed.
      if (transform != null)
      {
        transformUrl = TransformUtil.GetRelativeTransformPath(transform, modelTransform);
      }
      else if (!string.IsNullOrEmpty(transformUrl))
      {
        // Find returns null when no child matches the path, and then the wrappers below cannot be
        // used.
        transform = modelTransform.Find(transformUrl);
      }
      else
      {
        // With neither a reference nor a path, the model root itself is used and the path stays
        // empty.
        transform = modelTransform;
      }
      return transform;
    }

    #region transform_wrapper
    public Vector3 up
    {
      get => transform.up;
      set => transform.up = value;
    }
    public Vector3 forward
    {
      get => transform.forward;
      set => transform.forward = value;
    }
    public Vector3 right
    {
      get => transform.right;
      set => transform.right = value;
    }
    public Vector3 position
    {
      get => transform.position;
      set => transform.position = value;
    }
    public Vector3 localPosition
    {
      get => transform.localPosition;
      set => transform.localPosition = value;
    }
    public Quaternion rotation
    {
      get => transform.rotation;
      set => transform.rotation = value;
    }
    public Quaternion localRotation
    {
      get => transform.localRotation;
      set => transform.localRotation = value;
    }
    public Vector3 localScale
    {
      get => transform.localScale;
      set => transform.localScale = value;
    }

    public Vector3 TransformPoint(Vector3 position) => transform.TransformPoint(position);
    public Vector3 TransformVector(Vector3 vector) => transform.TransformVector(vector);
    public Vector3 TransformDirection(Vector3 direction) => transform.TransformDirection(direction);
    public Vector3 InverseTransformPoint(Vector3 position) => transform.InverseTransformPoint(position);
    public Vector3 InverseTransformVector(Vector3 vector) => transform.InverseTransformVector(vector);
    public Vector3 InverseTransformDirection(Vector3 direction) => transform.InverseTransformDirection(direction);
    /// <summary>
    /// The angle is in degrees, about the given axis in the chosen space.
    /// </summary>
    public void Rotate(Vector3 axis, float angle, Space relativeTo) => transform.Rotate(axis, angle, relativeTo);
    public void Rotate(Vector3 eulerAngles) => transform.Rotate(eulerAngles);
    #endregion
  }
}
