/*
 * Shows and hides the share menu and forwards each platform button to ShareEventManager, closing
 * the menu after the share call. Update watches whether the menu is active and switches the share
 * button between its hover and normal sprites on each change. The isHoverBG flag records which
 * sprite is current.
 */
using UnityEngine;

public class ShareManager : MonoBehaviour {
	
	public TakingPictureManagerClass TakingPictureManager;
	
	public ShareEventManager ShareEvent;
	
	public GameObject ShareManagerPage;
	public UISprite shareBtn;
	/// <summary>
	/// True while the button shows the normal sprite; it gates Update so the sprite is rewritten
	/// only when the menu's state flips, not on every frame.
	/// </summary>
	private bool isHoverBG = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if(ShareManagerPage.activeSelf == true && isHoverBG){
			shareBtn.spriteName = "hover_share";
			shareBtn.GetComponent<UIButton>().normalSprite = "hover_share";
			isHoverBG = false;
		}
		if(ShareManagerPage.activeSelf == false && !isHoverBG){
			shareBtn.spriteName = "share";
			shareBtn.GetComponent<UIButton>().normalSprite = "share";
			isHoverBG = true;
		}
	}
	
	/// <summary>
	/// Each time this object is enabled, the menu starts hidden and the button sprite and flag are
	/// reset together, which keeps Update's check in step.
	/// </summary>
	void OnEnable(){
		ShareManagerPage.SetActive(false);
		shareBtn.spriteName = "share";
		shareBtn.GetComponent<UIButton>().normalSprite = "share";
		isHoverBG = true;
	}
	
	void OnDisable(){
		if(ShareManagerPage.activeSelf == true){
			ShareManagerPage.SetActive(false);
		}
	}

	
	public void ShowShareManagerPageFun(){
		ShareManagerPage.SetActive(true);
	}
	
	public void HideShareManagerPageFun(){
		// Closing here also closes the photo page, which returns to whichever page the picture
		// manager recorded.
		TakingPictureManager.CloseShowPhotoPage();
		ShareManagerPage.SetActive(false);
	}
	
	public void SinaWeiboShareFun(){
		ShareEvent.SinaWeiboShareFun();
		CloseShareMenuFun();
	}
	
	//腾讯微博分享
	public void TencentWeiboShareFun(){
		ShareEvent.TencentWeiboShareFun();
		CloseShareMenuFun();
	}
	
	//QQ分享
	public void QQShareFun(){
		ShareEvent.QQShareFun();
		CloseShareMenuFun();
	}
	
	
	public void WeChatShareFun(){
		ShareEvent.WeChatShareFun();
		CloseShareMenuFun();
	}
	
	public void RenRenShareFun(){
		ShareEvent.RenRenShareFun();
		CloseShareMenuFun();
	}
	
	public void CloseShareMenuFun(){
		ShareManagerPage.SetActive(false);
	}
	
}
