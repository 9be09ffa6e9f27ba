/*
 * Runs the feedback page. Each frame, the submit button's sprites follow whether the input is
 * empty, and a counter shows how many of 255 characters remain. Enabling the page resets the
 * input, placeholder, counter and button. Submitting sends the trimmed text and device ID through
 * UnityForSQL, unless it equals the last text sent, in which case a repeat warning fades in
 * instead. ShowResultInfo shows a reply, and TweenAlphaFun resets the fade and returns to the try
 * page.
 */
using UnityEngine;
using System;

public class FeedbackInformation : MonoBehaviour
{
    #region Feedback Use Comment
    public GameObject TryPage;

    public UIInput I_UseComment;
    public UILabel L_UseComment;
    public UISprite SureBtn;
    public UILabel L_result;

    bool isUseBtn = false;

    #endregion

    #region Comment Num Info

    public UILabel CommentNumInfo;
    int CommentNum;
    #endregion Comment Num Info

    #region SQL Use
    string defaultInfo = "亲，您遇到什么系统问题啦？或有什么功能建议吗？您的建议是我们前进的动力哦，谢谢！";
    string commentInfo = "您还可以输入255个字符";
    /// <summary>
    /// This holds the last submitted text. It stays empty until the first submit, so a first
    /// submission is never treated as a repeat.
    /// </summary>
    string oldStr = string.Empty;
    #endregion

    void Start()
    {

    }


    void Update()
    {
        #region Feedback Use Comment

        // isUseBtn mirrors the sprite state, so SureBtnFun does nothing while the input is empty.
        if (I_UseComment.value != string.Empty)
        {
            SureBtn.spriteName = "hover_wen_ti_jiao";
            SureBtn.GetComponent<UIButton>().normalSprite = "hover_wen_ti_jiao";
            SureBtn.GetComponent<UIButton>().hoverSprite = "hover_wen_ti_jiao";
            SureBtn.GetComponent<UIButton>().pressedSprite = "hover_wen_ti_jiao";

            isUseBtn = true;
        }
        else
        {
            SureBtn.spriteName = "wen_ti_jiao";
            SureBtn.GetComponent<UIButton>().normalSprite = "wen_ti_jiao";
            SureBtn.GetComponent<UIButton>().hoverSprite = "wen_ti_jiao";
            SureBtn.GetComponent<UIButton>().pressedSprite = "wen_ti_jiao";

            isUseBtn = false;
        }

        #endregion

        #region Comment Num Info

        // CommentNum caches the last length so the label is rebuilt only when the length changes;
        // for example, 20 characters shows 255 - 20 = 235. It starts at 0, so an empty input keeps
        // the text set in OnEnable.
        if (CommentNum != I_UseComment.value.Length)
        {
            CommentNumInfo.text = "您还可以输入" + (255 - I_UseComment.value.Length).ToString() + "个字符";
            CommentNumInfo.enabled = true;
            CommentNum = I_UseComment.value.Length;
        }


        #endregion

    }
    void OnEnable()
    {
        I_UseComment.value = string.Empty;
        L_UseComment.text = defaultInfo;
        CommentNumInfo.text = commentInfo;
        CommentNumInfo.enabled = true;
        SureBtn.spriteName = "wen_ti_jiao";
        SureBtn.GetComponent<UIButton>().normalSprite = "wen_ti_jiao";
        SureBtn.GetComponent<UIButton>().hoverSprite = "wen_ti_jiao";
        SureBtn.GetComponent<UIButton>().pressedSprite = "wen_ti_jiao";
        L_result.gameObject.SetActive(false);

        isUseBtn = false;
    }

    public void BackTryPageFun()
    {
        TryPage.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
    }

    public void SureBtnFun()
    {
        if(isUseBtn)
        {
            string txt = I_UseComment.value.Trim();
            // The comparison uses trimmed text, so a repeated message with extra surrounding
            // spaces still counts as a repeat.
            if( oldStr !=string.Empty && oldStr == txt)
            {
                L_result.gameObject.SetActive(true);
                L_result.text = "请不要重复反馈信息！";
                L_result.gameObject.GetComponent<TweenAlpha>().enabled = true;
            }
            else
            {
                // The label's text is not set here; ShowResultInfo sets it when a result arrives.
                L_result.gameObject.SetActive(true);
                string strDeviceid = UseMobilePhoneManager._instance.DeviceID;
                UnityForSQL._instance.SQL_CommentFun(strDeviceid, txt);
                oldStr = txt;
            }
           
        }
       
    }
    public void ShowResultInfo(string result)
    {
        L_result.text = result;
        L_result.gameObject.GetComponent<TweenAlpha>().enabled = true;
    }
    /// <summary>
    /// Rewinds and disables the fade so it can play again, then hides the label and leaves the
    /// page.
    /// </summary>
    public void TweenAlphaFun()
    {
        L_result.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        L_result.gameObject.GetComponent<TweenAlpha>().enabled = false;
        L_result.gameObject.SetActive(false);
        BackTryPageFun();
    }
}
