/*
 * Handles a recommended glasses item being dragged out of this trigger. The matching contrast
 * glasses are enabled, the compare page replaces the main try page, and split-screen mode starts.
 */
using UnityEngine;

public class CompareColliderManger : MonoBehaviour
{
    public GameObject MainTryPage;
    public GameObject ComparePage;

    public SplitScreenToContrast SplitScreen;
    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerExit(Collider other)
    {
        // Dropping the glasses already being tried does nothing.
        if (other.gameObject.GetComponent<ThisGlassesItemUrl>().ThisItemURL == GlassesManagerClass._instance.OriginalTry.Url)
        {
            return;
        }
        if (other.gameObject.name == "RecommendGlassesItem(Clone)")
        {
            string itemURL = other.gameObject.GetComponent<ThisGlassesItemUrl>().ThisItemURL;

            // This is a linear search by URL, and only the first match is enabled. If no entry
            // matches, the pages still switch.
            for (int i = 0; i < GlassesManagerClass._instance.ContrastGlassesList.Count; i++)
            {
                if (itemURL == GlassesManagerClass._instance.ContrastGlassesList[i].Url)
                {
                    GlassesManagerClass._instance.OnEnableContrastGlassesFun(GlassesManagerClass._instance.ContrastGlassesList[i]);
                    break;
                }
            }
            ComparePage.SetActive(true);
            MainTryPage.SetActive(false);
            SplitScreen.SplitScreenForTrueEvent();
        }
    }
}
