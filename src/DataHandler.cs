/*
 * Keeps an ordered list of Level entries for one key name. It tracks which entry is selected and
 * which are unlocked, and saves both through PrefsEx under keys built from m_KeyName. Awake must
 * run first: it builds the keys, marks entries unlocked from stored flags, and restores the saved
 * selection through Index. Index wraps past either end and saves the selection only when that
 * entry is unlocked, while Unlock saves both the flag and the new selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityCommon;
using Facebook.Unity;

public class DataHandler : ScriptableObject {
    protected const string KEY_CURRENT = "CurrentSelected";

    protected const string KEY_UNLOCK = "UnlockData";

    [SerializeField]
    public bool m_IsFree;

    [SerializeField]
    protected string m_KeyName;

    protected string m_KeyCurrentPrefs;

    protected string m_KeyUnlockPrefs;

    protected int m_Current = 0;

    [SerializeField]
    protected Level[] m_Data;

    public int Count {
        get { return m_Data.Length; }
    }
    public Level[] GetData() {
        return m_Data;
    }
    public Level Data(int index) {
        if(index >= 0 && index < m_Data.Length) {
            return m_Data[index];
        }
        return null;
    }

    public List<Level> ToList() {
        return m_Data.ToList();
    }

    public int Index {
        get {
            return m_Current;
        }
        set {
            // Wraps around. With 5 entries, setting -1 selects entry 4 and setting 5 selects entry
            // 0.
            if(value < 0) {
                m_Current = m_Data.Length - 1;
            }
            else if(value >= m_Data.Length) {
                m_Current = 0;
            }
            else {
                m_Current = value;
            }
            if(IsUnlock(m_Current)) {
                PrefsEx.SetInt(m_KeyCurrentPrefs, m_Current);
            }
        }
    }

    /// <summary>
    /// Kiểm tra có phải là phần tử cuối trong danh sách
    /// </summary>
    public bool IsLast {
        get { return m_Current == Count - 1; }
    }

    public virtual void Awake() {
        m_KeyCurrentPrefs = KEY_CURRENT + m_KeyName;
        m_KeyUnlockPrefs = KEY_UNLOCK + m_KeyName;
        LoadSkinUnlocked();
        Index = PrefsEx.GetInt(m_KeyCurrentPrefs, 0);
    }

    protected virtual void LoadSkinUnlocked() {
        for(int i = 0, l = m_Data.Length; i < l; i++) {
            int value = PrefsEx.GetInt(m_KeyUnlockPrefs + i, 0);
            // Entry 0 and every entry of a free set are unlocked whatever is stored.
            if(value > 0 || i == 0 || m_IsFree) {
                m_Data[i].IsUnlocked = true;
            }
        }
    }


    public void UnlockNext() {
        if(!IsLast) {
            Unlock(m_Current + 1);
        }
    }

    public virtual void Unlock(int id) {
        PrefsEx.SetInt(m_KeyUnlockPrefs + id, 1);
        m_Data[id].IsUnlocked = true;
        PrefsEx.SetInt(m_KeyCurrentPrefs, id);
    }

    public bool IsUnlock(int id) {
        if(m_Data.Length <= 0)
            return false;
        return m_Data[id].IsUnlocked;
    }

    public Level DataSelected() {
        return m_Data[m_Current];
    }

    /// <summary>
    /// Reads the saved index, which can differ from Index when the selected entry is locked.
    /// </summary>
    public Level GetCurrentData() {
        return m_Data[PrefsEx.GetInt(m_KeyCurrentPrefs, 0)];
    }

    public Sprite GetSprite() {
        return DataSelected().Icon;
    }

}
