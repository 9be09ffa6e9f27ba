/*
 * Runs the entry flow. A look-at-camera page shows for two seconds, then an aim page appears and
 * face detection is tried every frame until the tracker reports status 1. The face shape is then
 * classified from 3D feature points, stored in UseManagerClass.FitforFace, and shown with a sprite
 * and caption. The shape is also sent with the full feature coordinate strings to
 * UseMobilePhoneManager. After that the face-shape page fades, and TheTweenAlphaFinishedFun
 * enables the glasses manager, opens the try page and hides this flow.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnterPageManager : MonoBehaviour
{
    public Tracker PanxTracker;

    public GameObject TryPage;
    public GlassesManagerClass theGlassesManagerClass;
    public GameObject WelcomePage;
    public GameObject LookAtCamPage;
    public GameObject AimAtCamPage;
    public GameObject FaceShapePage;

    public UISprite theFace;
    public UILabel theLabel;
    
    

    Vector3 WelcomePagePosition;

    bool isDetectionFace = false;
    bool isShow = false;

    /// <summary>
    /// Countdown in seconds for the look-at-camera page, reduced by Time.deltaTime.
    /// </summary>
    float showLookAtCamTime = 2f;

    FaceShape res;

    string abs_coord;
    string relat_coord;
    string td_coord;

    static Dictionary<string, int> bb;
    void Start()
    {
        WelcomePagePosition = WelcomePage.transform.localPosition;
        // All original glasses are hidden so that none shows during the entry pages.
        GlassesManagerClass._instance.OnDisableAllOriginalGlassesFun();
        LookAtCamPage.SetActive(true);
    }

    void Update()
    {
        if (LookAtCamPage.activeSelf)
        {
            showLookAtCamTime -= Time.deltaTime;
            // The countdown only ticks while LookAtCamPage is active, so clamping to zero and
            // hiding that page stops it for good.
            if (showLookAtCamTime <= 0)
            {
                showLookAtCamTime = 0;
                AimAtCamPage.SetActive(true);
                isDetectionFace = true;
                LookAtCamPage.SetActive(false);
            }

        }


        if (isDetectionFace)
        {
            PanxFaceShapeDetect();
        }
    }

    public void ExperienceTryFun()
    {
    }

    void GoToMainTryPageFun()
    {
        theGlassesManagerClass.enabled = true;
        TryPage.SetActive(true);
    }

    void PanxFaceShapeDetect()
    {
        if (PanxTracker.TrackerStatus == 1)
        {
            float[] Features = PanxTracker.GetFeaturePoints3DRelative(new int[] { 11, 1, 11, 2, 10, 10, 10, 8, 2, 14, 2, 12, 2, 1, 2, 11, 2, 13, 10, 7, 10, 9, 11, 3 });
            // Detection runs only once, because isDetectionFace is cleared right after. The first
            // tracked frame decides the shape.
            res = PanxTracker.GetFaceShape(Features);
            //获取人脸信息
            isDetectionFace = false;
            FaceShapePage.gameObject.SetActive(true);
            AimAtCamPage.SetActive(false);
            // Switches on the enum name. Each listed shape sets FitforFace, a face sprite and a
            // caption, and any other value falls back to the same result as Square.
            switch (res.ToString())
            { 
                case "Oval":
                    UseManagerClass._instance.FitforFace = FaceShape.Oval;
                    theFace.spriteName = "Face04";
                    theLabel.text = "系统鉴定你的脸型\n鹅蛋脸";
                    break;
                case "Round":
                    UseManagerClass._instance.FitforFace = FaceShape.Round;
                    theFace.spriteName = "Face08";
                    theLabel.text = "系统鉴定你的脸型\n圆脸";
                    break;
                case "Square":
                    UseManagerClass._instance.FitforFace = FaceShape.Square;
                    theFace.spriteName = "Face05";
                    theLabel.text = "系统鉴定你的脸型\n方脸";
                    break;
                case "Base_Down_Triangle":
                    UseManagerClass._instance.FitforFace = FaceShape.Base_Down_Triangle;
                    theFace.spriteName = "Face01";
                    theLabel.text = "系统鉴定你的脸型\n雨滴脸";
                    break;
                case "Base_Up_Triangle":
                    UseManagerClass._instance.FitforFace = FaceShape.Base_Up_Triangle;
                    theFace.spriteName = "Face07";
                    theLabel.text = "系统鉴定你的脸型\n锥子脸";
                    break;
                default:
                    UseManagerClass._instance.FitforFace = FaceShape.Square;
                    theFace.spriteName = "Face05";
                    theLabel.text = "系统鉴定你的脸型\n方脸";
                    break;
            }

   
            // The complete coordinate sets are fetched as strings, separately from the subset used
            // for classification, and forwarded with the shape name.
            abs_coord = PanxTracker.GetFeaturePoints3D();
            relat_coord = PanxTracker.GetFeaturePoints3DRelative();
            td_coord = PanxTracker.GetFeaturePoints2D();
            
             UseMobilePhoneManager._instance.GetUseOtherInfoFun(abs_coord, relat_coord, td_coord, res.ToString());
            FaceShapePage.GetComponent<TweenAlpha>().enabled = true;
        }

    }
    /// <summary>
    /// Ends the entry flow: the glasses manager and try page are enabled, and both the face-shape
    /// page and this object are deactivated.
    /// </summary>
    public void TheTweenAlphaFinishedFun()
    {
        GoToMainTryPageFun();
        FaceShapePage.SetActive(false);
        this.gameObject.SetActive(false);
    }
}
