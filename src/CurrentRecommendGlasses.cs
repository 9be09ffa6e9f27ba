/*
 * Swaps the tried glasses for the ones this recommendation item refers to. The item's URL is
 * matched against OriginalGlassesList, every original is hidden, and the match is shown and
 * recorded as OriginalTry.
 */
using UnityEngine;

public class CurrentRecommendGlasses : MonoBehaviour
{
    GlassesInfo currentTry;

    GlassesInfo ClickToTry;
    void Start()
    {
        currentTry = GlassesManagerClass._instance.OriginalTry;
    }

    void Update()
    {
        if (currentTry != GlassesManagerClass._instance.OriginalTry)
        {
            currentTry = GlassesManagerClass._instance.OriginalTry;
        }
    }

    public void ThisRecommendGlassesFun()
    {
        string itemURL = GetComponent<ThisGlassesItemUrl>().ThisItemURL;

        // The loop does not break, so if several entries share the URL, the last one ends up
        // active and current.
        for (int i = 0; i < GlassesManagerClass._instance.OriginalGlassesList.Count; i++)
        {
            if (itemURL == GlassesManagerClass._instance.OriginalGlassesList[i].Url)
            {
                ClickToTry = GlassesManagerClass._instance.OriginalGlassesList[i];
                GlassesManagerClass._instance.OnDisableAllOriginalGlassesFun();
                ClickToTry.gameObject.SetActive(true);
                GlassesManagerClass._instance.OriginalTry = ClickToTry;
            }
        }
    }
}
