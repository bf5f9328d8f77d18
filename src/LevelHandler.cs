/*
 * Keeps exactly one instance of the selected level's prefab in the scene, replacing any previous
 * instance.
 */
using UnityEngine;

public class LevelHandler : Singleton<LevelHandler>
{
    protected GameObject m_PrefabData;
    [SerializeField] protected DataHandler m_LevelData;
    public DataHandler Handler { get { return m_LevelData; }  }

    public void Create()
    {
        // Destroys the previous instance first, so repeated calls never leave two levels loaded.
        if(m_PrefabData != null)
        {
            Destroy(m_PrefabData);
            m_PrefabData = null;
        }
        Level level = m_LevelData.DataSelected();
        m_PrefabData = Instantiate(level.LevelPrefab);
    }
}
