/*
 * Fills the compare page with price, style, function and good-comment labels for
 * GlassesManagerClass's OriginalTry and ContrastTry each time the object is enabled. It also
 * provides the button handlers to go back to the try page or take a photo. Both entries must
 * already be set on the manager when this object becomes active.
 */
using UnityEngine;

public class ContrastManager : MonoBehaviour
{
    GlassesInfo OriginalTry;
    GlassesInfo ContrastTry;

    public UILabel OriginalPriceLabel;
    public UILabel OriginalStyleLabel;
    public UILabel OriginalFuncitonLabel;
    public UILabel OriginalGoodCommentsNumLabel;

    public UILabel ContrastPriceLabel;
    public UILabel ContrastStyleLabel;
    public UILabel ContrastFuncitonLabel;
    public UILabel ContrastGoodCommentsNumLabel;

    public TakingPictureManagerClass TakingPictureManager;

    public GameObject MainTryPage;
    public GameObject ComparePage;

    public SplitScreenToContrast SplitScreen;
    void Start()
    {

    }

    void Update()
    {

    }

    void OnEnable()
    {
        // Filling the labels on enable rather than in Start means each visit to the compare page
        // shows the pair chosen at that moment.
        GetContrastGlassesInfoFun();
    }

    void GetContrastGlassesInfoFun()
    {
        OriginalTry = GlassesManagerClass._instance.OriginalTry;
        ContrastTry = GlassesManagerClass._instance.ContrastTry;

        OriginalPriceLabel.text = "￥" + OriginalTry.Price;
        OriginalStyleLabel.text = OriginalTry.StyleName.ToString();
        OriginalFuncitonLabel.text = OriginalTry.GetFunction.ToString();
        OriginalGoodCommentsNumLabel.text = OriginalTry.Consistent.ToString();

        ContrastPriceLabel.text = "￥" + ContrastTry.Price;
        ContrastStyleLabel.text = ContrastTry.StyleName.ToString();
        ContrastFuncitonLabel.text = ContrastTry.GetFunction.ToString();
        ContrastGoodCommentsNumLabel.text = ContrastTry.Consistent.ToString();
    }


    /// <summary>
    /// Reverses the page switch made when a contrast item is dropped in CompareColliderManger.
    /// </summary>
    public void ContrastBackTryPage()
    {
        MainTryPage.SetActive(true);
        SplitScreen.SplitScreenForFalseEvent();
        ComparePage.SetActive(false);
    }

    /// <summary>
    /// TakingPictureManager is told which page to return to before capturing, and this object then
    /// deactivates itself.
    /// </summary>
    public void CaptureCamera()
    { 
        TakingPictureManager.SetBackPageFun(ComparePage);
        TakingPictureManager.CaptureCamera();
        this.gameObject.SetActive(false);
    }
}
