/*
 * Shows one swatch per variant of the glasses in GlassesManagerClass.OriginalTry. Update compares
 * that reference each frame and rebuilds the row when it changes. A rebuild destroys the old
 * swatches, resets the panel's position and clip offset, adds new swatches, and lets the grid lay
 * them out.
 */
using UnityEngine;

public class GlassesMaterialManager : MonoBehaviour {

    public GameObject ParentAddChild;
    public GameObject GlassesMaterialPrefab;
    private GameObject[] theGlassesMaterialPrefab;
    private UITexture UI_GlassesMaterialPrefab;
    GlassesInfo currentTry;
    int GlassesMaterialNum = 1;
    public GameObject ScrollView;
	// Use this for initialization
	void Start () {
        UpdateGlassesMaterial();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // This compares references. currentTry is updated at the start of the rebuild, so one
        // change triggers one rebuild.
        if (currentTry != GlassesManagerClass._instance.OriginalTry)
        {
            UpdateGlassesMaterial();
        }
	}

    void UpdateGlassesMaterial()
    {
        
        currentTry = GlassesManagerClass._instance.OriginalTry;
        GlassesMaterialNum = currentTry.GetGlassesTextures.Length;
        theGlassesMaterialPrefab = new GameObject[GlassesMaterialNum];
        // Every UITexture under the parent is treated as an old swatch and destroyed; Unity
        // removes them at the end of the frame.
        UITexture[] _UIMaterialPrefabArray = ParentAddChild.GetComponentsInChildren<UITexture>();
        if (_UIMaterialPrefabArray != null)
        {
            for (int i = 0; i < _UIMaterialPrefabArray.Length; i++)
            {
                Destroy(_UIMaterialPrefabArray[i].gameObject);
                _UIMaterialPrefabArray[i] = null;
            }
            ParentAddChild.transform.parent.localPosition = new Vector3(-9.0f, -48.0f, 0f);
            ParentAddChild.transform.parent.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
        }
        // A single variant gets one swatch, built as in the loop but not stored in
        // theGlassesMaterialPrefab.
        if (GlassesMaterialNum == 1)
        {
            GameObject temp_Material = NGUITools.AddChild(ParentAddChild, GlassesMaterialPrefab);
            temp_Material.GetComponent<UITexture>().mainTexture = currentTry.GetGlassesTextures[0].PreviewImg;
        }
        else
        {
            for (int i = 0; i < GlassesMaterialNum; i++)
            {
                theGlassesMaterialPrefab[i] = NGUITools.AddChild(ParentAddChild, GlassesMaterialPrefab);
                UI_GlassesMaterialPrefab = theGlassesMaterialPrefab[i].GetComponent<UITexture>();
                UI_GlassesMaterialPrefab.mainTexture = currentTry.GetGlassesTextures[i].PreviewImg;
            }
        }
        ScrollView.transform.localPosition = new Vector3(-9.0f, ScrollView.transform.localPosition.y, ScrollView.transform.localPosition.z);
        ParentAddChild.GetComponent<UIGrid>().enabled = true;
    }
}
