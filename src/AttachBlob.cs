/*
 * Base component that gives attachment points and planes a shared string id.
 */
using UnityEngine;

public abstract class AttachBlob : MonoBehaviour
{
    public string id;
}
