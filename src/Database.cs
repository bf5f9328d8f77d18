using System;
using UnityEngine;

/// <summary>
/// Base of every list entry a DataHandler holds: its icon and preview, and whether it is unlocked.
/// </summary>
[Serializable]
public class Database
{
    [SerializeField] protected Sprite m_Icon;
    [SerializeField] protected Sprite m_Preview;
    public Sprite Icon { get { return m_Icon; } }
    public Sprite Preview { get { return m_Preview; } }
    /// <summary>
    /// Run-time state set by DataHandler from the saved progress.
    /// </summary>
    public bool IsUnlocked { get; set; }
}
