/*
 * Loads the Main scene asynchronously at start-up. On the first run, it needs a network
 * connection, showing NotNet if there is none and setting the FirstTime pref to 1 once connected.
 * Later runs load straight away, and ReTry lets the user try again from the no-network state.
 */
using UnityEngine;
using System.Collections;

public class InitMain : MonoBehaviour {


    public GameObject NotNet;

    AsyncOperation async = null;

	void Start () 
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install takes this branch.
        // Any stored value other than 0 or 1 loads nothing.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                NotNet.SetActive(true);
            }
            else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                PlayerPrefs.SetInt("FirstTime", 1);
                StartCoroutine(loadScene());
            }
            else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                PlayerPrefs.SetInt("FirstTime", 1);
                StartCoroutine(loadScene());
            }
            else
            { 
                return; 
            }
        }
        else if (PlayerPrefs.GetInt("FirstTime") == 1)
        {
            StartCoroutine(loadScene());
        }
        else
        { 
            return; 
        }
	}

    IEnumerator loadScene()
    {
        async = Application.LoadLevelAsync("Main");

        // Yielding the AsyncOperation resumes the coroutine once the scene has finished loading.
        yield return async;
    }
	
	void Update () 
    {
	}


    public void ReTry()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            NotNet.SetActive(false);
            PlayerPrefs.SetInt("FirstTime", 1);
            StartCoroutine(loadScene());
        }
    }
}
