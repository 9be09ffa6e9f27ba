/*
 * Runs a drag-and-drop hint: the end of its position tween starts the fade, and the end of the
 * fade reorders the two panels' depths and hides the hint.
 */
using UnityEngine;

public class DragAndDropPrompt : MonoBehaviour
{
    public UIPanel Materials_Panel;
    public UIPanel Recommend_Panel;
    public TweenAlpha TheTweenAlpha;

    public void TweenPositionFinishedFun()
    {
        TheTweenAlpha.enabled = true;
    }

    public void TweenAlphaFinishedFun()
    {
        Materials_Panel.depth = 3;
        Recommend_Panel.depth = 5;
        this.gameObject.SetActive(false);
    }
}
