/*
 * Keeps its GameObject from being destroyed when a new scene loads.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    protected void Awake()
    {
        DontDestroyOnLoad(this);
    }
}
