/*
 * Wires two hub buttons. One shows the question popup. The other stores the player's current
 * position as the checkpoint for the selected level and shows a notice for 3 s.
 */
using UnityEngine;
using UnityEngine.UI;


public class MainHubUI : MonoBehaviour
{
    public PopupQuestion m_PopupQuestion;
    public Button m_SaveCheckPointButton;
    public Button m_GoToCheckPointButton;
    void Start()
    {
        m_SaveCheckPointButton.onClick.AddListener(SaveCheckPoint);
        m_GoToCheckPointButton.onClick.AddListener(GoToCheckPoint);
    }
    private void GoToCheckPoint()
    {
        m_PopupQuestion.Show();
    }
    private void SaveCheckPoint()
    {
        var pos = GameController.Instance.player.position;
        DataHandler level = LevelHandler.Instance.Handler;
        int levelIndex = level.Index;
        // The key is the checkpoint prefix plus the level index, and each axis gets its own float;
        // for level 2, x is stored under the prefix followed by "2X".
        string key = GameController.KeyCheckPointHandler + levelIndex;
        PlayerPrefs.SetFloat(key + "X", pos.x);
        PlayerPrefs.SetFloat(key + "Y", pos.y);
        PlayerPrefs.SetFloat(key + "Z", pos.z);
        PopUpCommon.Instance.Notify.ShowText("Checkpoint is saved !", 3f);
    }
    void OnDestroy()
    {
        m_SaveCheckPointButton.onClick.RemoveListener(SaveCheckPoint);
        m_GoToCheckPointButton.onClick.RemoveListener(GoToCheckPoint);
    }
}
