/*
 * Applies a colour swatch's material to the glasses being tried. It refreshes its copy of
 * OriginalTry each frame from the GlassesManagerClass on the CSharpManager object.
 */
using UnityEngine;

public class CurrentMaterialGlasses : MonoBehaviour
{
    GlassesInfo currentTry;

    void Start()
    {
        currentTry = GameObject.Find("CSharpManager").GetComponent<GlassesManagerClass>().OriginalTry;
    }

    void Update()
    {
        if (currentTry == null || currentTry != GameObject.Find("CSharpManager").GetComponent<GlassesManagerClass>().OriginalTry)
        {
            currentTry = GameObject.Find("CSharpManager").GetComponent<GlassesManagerClass>().OriginalTry;
        }
    }

    public void SetUpdateEntertainingDiversion()
    {
        // The texture name's second character is read as a one-based digit: for example, '3' gives
        // 51 - 48 - 1 = 2.
        int colorID = GetComponent<UITexture>().mainTexture.name[1];
        colorID = colorID - 48 - 1;
        currentTry.gameObject.GetComponent<SwitchGlassesMatrial>().SwitchGlassesMatrialEvent(colorID);
    }
}
