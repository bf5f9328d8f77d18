using UnityEngine;

/// <summary>
/// Settings kept in prefs across sessions.
/// </summary>
public static class Config
{
    private const string KEY_CONTROL = "ControlMode";

    /// <summary>
    /// Touch until another mode is saved.
    /// </summary>
    public static ControlMode Control
    {
        get { return (ControlMode)PlayerPrefs.GetInt(KEY_CONTROL, (int)ControlMode.Touch); }
        set { PlayerPrefs.SetInt(KEY_CONTROL, (int)value); }
    }
}
