/*
 * Loads the scene whose build index is stored under SceneID, which is 0 if unset. The slider moves
 * one hundredth per frame toward the load progress, and the scene activates only after the bar
 * reaches full.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour
{
    public UISlider LoadingBar;
    AsyncOperation async;

    // Use this for initialization
    void Start()
    {
        int sceneID = PlayerPrefs.GetInt("SceneID");
        StartCoroutine(StartLoadingScenes(sceneID));
        
    }
    void AddPercentage()
    {
        if (!async.isDone)
        {
            if (LoadingBar.value != 1.0f)
            {
                LoadingBar.value += 0.01f;
            }
        }
        
       
    }
    IEnumerator StartLoadingScenes(int sceneID)
    {
        float displayProgress = 0;
        float toProgress = 0;

        async = Application.LoadLevelAsync(sceneID);
        // With activation held, Unity stops progress at 0.9. Progress 0.45, for example, raises
        // the slider by 0.45 over 45 frames.
        async.allowSceneActivation = false;

        while (async.progress < 0.9f)
        {
            toProgress = async.progress * 100;
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                AddPercentage();
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForEndOfFrame();
        }
        toProgress = 100;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            AddPercentage();
            yield return new WaitForEndOfFrame();
        }
        
        async.allowSceneActivation = true;
    }
}
