using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour
{
    public UISlider LoadingBar;
    AsyncOperation aopn;

    // Use this for initialization
    void Start()
    {
        int Getscene = PlayerPrefs.GetInt("SceneID");
        StartCoroutine(StartLoadingScenes(Getscene));
        
    }
    void StartIsPercentage()
    {
        if (!aopn.isDone)
        {
            if (LoadingBar.value != 1.0f)
            {
                LoadingBar.value += 0.01f;
            }
        }
        
       
    }
    IEnumerator StartLoadingScenes(int scenes)
    {
        float disPlayProgress = 0;
        float toProgress = 0;

        aopn = Application.LoadLevelAsync(scenes);
        aopn.allowSceneActivation = false;

        while (aopn.progress < 0.9f)
        {
            toProgress = aopn.progress * 100;
            while (disPlayProgress < toProgress)
            {
                ++disPlayProgress;
                StartIsPercentage();
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForEndOfFrame();
        }
        toProgress = 100;
        while (disPlayProgress < toProgress)
        {
            ++disPlayProgress;
            StartIsPercentage();
            yield return new WaitForEndOfFrame();
        }
        
        aopn.allowSceneActivation = true;
    }
}
