/*
 * Loads a scene behind the shared loading popup. The popup fades in first, then the scene loads
 * asynchronously, and the popup fades out once loading is done. The SceneName overload loads the
 * scene named by the enum value's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using System.Collections;

public class SceneLoader : Singleton<SceneLoader>
{
    AsyncOperation m_Async;

    public void LoadScene(SceneName scene, bool showIconLoading = false)
    {
        LoadScene(scene.ToString(), showIconLoading);
    }
    public void LoadScene(string scene, bool showIconLoading = false)
    {
        var popupLoad = PopUpCommon.Instance.Loading;
        popupLoad.EnableIcon(showIconLoading);
        popupLoad.Show(() =>
        {
            StartCoroutine(IELoadScene(scene));
        });
    }
    IEnumerator IELoadScene(string scene)
    {
        var asyn = SceneManager.LoadSceneAsync(scene);
        // Checks once per frame until the async load reports done.
        while (!asyn.isDone)
        {
            yield return null;
        }
        PopUpCommon.Instance.Loading.Hide(null);
    }

    IEnumerator IELoadScene(SceneName scene)
    {
        var asyn = SceneManager.LoadSceneAsync(scene.ToString());
        while (!asyn.isDone)
        {
            yield return null;
        }
        PopUpCommon.Instance.Loading.Hide(null);
    }
}
