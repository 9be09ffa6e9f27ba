/*
 * Watches the tracker each frame. On the first status-1 frame of each tracking run, it works out
 * three glasses sizes from 3D feature points and writes them into the attached label. isLoseLookAt
 * keeps the label unchanged until the status leaves 1 and comes back. After a status-3 frame, the
 * next status-1 frame also reclassifies the face shape and stores it in UseManagerClass.FitforFace
 * if it differs.
 */
using UnityEngine;

public class AutoGetParems : MonoBehaviour
{
    public Tracker PanxTracker;
    UILabel theLabel;

    int[] ParemArr = new int[3];
    string ParemsStr;

    FaceShape res;
    bool isLoseLookAt = false;

    bool isLoseUse = false;

    void Start()
    {
        theLabel = this.gameObject.GetComponent<UILabel>();
    }

    void Update()
    {
        // A status-3 frame arms isLoseUse, and the next status-1 frame consumes it, so the shape
        // is recomputed once per such episode.
        if (PanxTracker.TrackerStatus == 3)
        {
            isLoseUse = true;
        }
        if (isLoseUse && PanxTracker.TrackerStatus == 1)
        {
            LoseUseResetInit();
            if (res != UseManagerClass._instance.FitforFace)
            {
                UseManagerClass._instance.FitforFace = res;
            }
            isLoseUse = false;
        }

        if (PanxTracker.TrackerStatus == 1 && isLoseLookAt == false)
        {
            getglasses();
            // Each caption character goes on its own line so the label reads vertically, with the
            // three sizes joined by separator characters.
            ParemsStr = "推\n荐\n尺\n寸\n：\n" + ParemArr[0] + "\n口\n" + ParemArr[1] + "\n—\n" + ParemArr[2];
            theLabel.text = ParemsStr;
            isLoseLookAt = true;
        }
        else if (PanxTracker.TrackerStatus != 1)
        {
            isLoseLookAt = false;
        }

    }

    void getglasses()
    {
        float[] Features = PanxTracker.GetFeaturePoints3DRelative(new int[] { 3, 5, 3, 6, 3, 11, 3, 7, 10, 10 });
        ParemArr = Get_Glasses_Parems.Glasses_params(Features);

    }

    void LoseUseResetInit()
    {
        float[] Features = PanxTracker.GetFeaturePoints3DRelative(new int[] { 11, 1, 11, 2, 10, 10, 10, 8, 2, 14, 2, 12, 2, 1, 2, 11, 2, 13, 10, 7, 10, 9, 11, 3 });
        res = PanxTracker.GetFaceShape(Features);
    }

}
