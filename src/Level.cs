/*
 * Defines a level entry that pairs its prefab with the rectangle the camera may move within.
 */
using System;
using UnityEngine;

[Serializable]
public struct BoundLimit
{ 
    public float left;
    public float top;
    public float right;
    public float bottom;
    /// <summary>
    /// True only when all four edges are non-zero, so bounds with left at 0 return false.
    /// </summary>
    public bool IsNotZero
    {
        get 
        {
            return left != 0 && top != 0 && right != 0 && bottom != 0;
        }
    }
}
[Serializable]
public class Level : Database
{
    [SerializeField] protected GameObject m_LevelPrefab;
    [SerializeField] protected BoundLimit m_BoundCamera;
    public GameObject LevelPrefab { get { return m_LevelPrefab; } }
    public BoundLimit BoundCameraLimit { get { return m_BoundCamera; } }
}
