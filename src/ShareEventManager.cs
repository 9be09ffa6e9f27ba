/*
 * Configures the ShareSDK plugin once at startup, then posts a share to one social platform per
 * public method. Each share method builds the same content table from the current try-on item's
 * Url and the last saved photo path in the picture manager. It hands that table to the SDK with
 * ShareResultHandler as the callback, which logs the outcome. The share methods never configure
 * the SDK themselves, so Start's platform setup must run before any share call. The remaining
 * result handlers use the same log-by-state pattern for other SDK request types.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;
using System;

public class ShareEventManager : MonoBehaviour {
	
	//截图管理器
	public TakingPictureManagerClass TakingPictureManager;
	
	// Use this for initialization
	void Start () {
		
		
		// Names the scene object that receives SDK callbacks, and is set before the SDK is opened;
		// renaming that object in the scene requires changing this string.
		ShareSDK.setCallbackObjectName("Main Camera 01");
		ShareSDK.open("YOUR_SHARESDK_APP_KEY");

		// Each platform gets its own Hashtable of credential keys, registered under its
		// PlatformType; the key names differ per platform, such as app_key/app_secret here and
		// app_id for WeChat and QQ.
		Hashtable sinaConf = new Hashtable();
		sinaConf.Add("app_key", "YOUR_SINA_APP_KEY");
		sinaConf.Add("app_secret", "YOUR_SINA_APP_SECRET");
		sinaConf.Add("redirect_uri", "http://www.sharesdk.cn");
		ShareSDK.setPlatformConfig(PlatformType.SinaWeibo, sinaConf);
		
		Hashtable tencentConf = new Hashtable();
		tencentConf.Add("app_key", "YOUR_TENCENT_APP_KEY");
		tencentConf.Add("app_secret", "YOUR_TENCENT_APP_SECRET");
		tencentConf.Add("redirect_uri", "http://www.sharesdk.cn");
		ShareSDK.setPlatformConfig(PlatformType.TencentWeibo, tencentConf);

		Hashtable wechatConf = new Hashtable();
		wechatConf.Add("app_id", "YOUR_WECHAT_APP_ID");
		// One table serves all three WeChat targets, since they use the same app id.
		ShareSDK.setPlatformConfig(PlatformType.WeChat, wechatConf);
		ShareSDK.setPlatformConfig(PlatformType.WeChatMoments, wechatConf);
		ShareSDK.setPlatformConfig(PlatformType.WeChatFavorites, wechatConf);
		
		Hashtable qqConf = new Hashtable();
		qqConf.Add("app_id", "YOUR_QQ_APP_ID");
		ShareSDK.setPlatformConfig(PlatformType.QQ, qqConf);
		
		Hashtable renrenConf = new Hashtable();
		renrenConf.Add("app_id", "YOUR_RENREN_APP_ID");
		renrenConf.Add("app_key", "YOUR_RENREN_APP_KEY");
		renrenConf.Add("secret_key", "YOUR_RENREN_SECRET_KEY");
		ShareSDK.setPlatformConfig(PlatformType.Renren, renrenConf);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SinaWeiboShareFun()
	{
	
		try{
		// A fresh content table and callback delegate are built for each share, so the share
		// reflects the photo path and item Url current at the moment of the tap.
		Hashtable content = SetShareContent(); 
		ShareResultEvent theShareResultHandler = new ShareResultEvent(ShareResultHandler); 
		
		ShareSDK.shareContent(PlatformType.SinaWeibo, content,theShareResultHandler);
		
		}catch(Exception){
		}
	}
	
	public void TencentWeiboShareFun()
	{
	 	try{
		Hashtable content = SetShareContent(); 
		ShareResultEvent theShareResultHandler = new ShareResultEvent(ShareResultHandler); 
		ShareSDK.shareContent (PlatformType.TencentWeibo, content,theShareResultHandler);
		
		}catch(Exception){
		}
	}
	
	public void QQShareFun()
	{
	 	try{
		  Hashtable content = SetShareContent(); 
		  ShareResultEvent theShareResultHandler = new ShareResultEvent(ShareResultHandler); 
		  ShareSDK.shareContent (PlatformType.QQ, content,theShareResultHandler);
		
		}catch(Exception){
		}
	}
	
	public void WeChatShareFun()
	{
	 	try{
		  Hashtable content = SetShareContent(); 
		  ShareResultEvent theShareResultHandler = new ShareResultEvent(ShareResultHandler); 
		  ShareSDK.shareContent (PlatformType.WeChat, content,theShareResultHandler);
		
		}catch(Exception){
		}
	}
	
	
	
	public void RenRenShareFun()
	{
	 	try{
		  Hashtable content = SetShareContent(); 
		  ShareResultEvent theShareResultHandler = new ShareResultEvent(ShareResultHandler); 
		  ShareSDK.shareContent (PlatformType.Renren, content,theShareResultHandler);
		
		}catch(Exception){
		}
	}
	
	
	
	
	private Hashtable SetShareContent()
	{
		Hashtable content = new Hashtable();
		// The text body is the fixed caption followed directly by the item Url; the trailing empty
		// string adds nothing.
		content["content"] = "小镜秀秀" + GlassesManagerClass._instance.OriginalTry.Url + "";
		// PhotoPath stays null until the first photo is saved, so a share made before any capture
		// goes out without an image key.
		if(TakingPictureManager.PhotoPath != null){
		content["image"] = TakingPictureManager.PhotoPath;
		}
		//以下两行可以在微信分享平台上看到分享的形式
		content["title"] = "小镜秀秀";
        content["description"] = "小镜秀秀";
		
		content["url"] = GlassesManagerClass._instance.OriginalTry.Url;
		// The share type is passed as the decimal string of the ShareType.Auto value rather than
		// as the enum itself.
		content["type"] = Convert.ToString ((int)ShareType.Auto);
		content["siteUrl"] = GlassesManagerClass._instance.OriginalTry.Url;
		
		return content;
	}
	
	/// <summary>
	/// Builds the same fields as SetShareContent plus an authorization flag and a menu theme, but
	/// takes its image from the displayed photo texture instead of the saved file path.
	/// </summary>
	private Hashtable SetShareMenuContent()
	{
		Hashtable content = new Hashtable();
		content ["content"] = "小镜秀秀";
		content["image"] = TakingPictureManager.ShowPhoto;
		//以下两行可以在微信分享平台上看到分享的形式
		content["title"] = "小镜秀秀";
        content["description"] = "小镜秀秀";
		
		
		content["url"] = GlassesManagerClass._instance.OriginalTry.Url;
		content["type"] = Convert.ToString ((int)ShareType.Auto);
		content["siteUrl"] = GlassesManagerClass._instance.OriginalTry.Url;
		
		content["disableSSOWhenAuthorize"] = false;
		content["shareTheme"]	=	"classic";
	
		return content;
	}
	
	private void AuthResultHandler(ResponseState state, PlatformType type, Hashtable error) {
    if (state == ResponseState.Success) {
        print("success !");
    }
    else if (state == ResponseState.Fail) { 
        // On failure the error table supplies error_code and error_msg, which are logged together.
        print("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
    }
    else if (state == ResponseState.Cancel) {
        print("cancel !");
    }
	}

	private void GetUserInfoResultHandler(ResponseState state, PlatformType type, Hashtable user, Hashtable error) {
	    if (state == ResponseState.Success) {
	        print ("get user result :");
	        print(MiniJSON.jsonEncode(user));
	    }
	    else if (state == ResponseState.Fail) { 
	        print("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
	    }
	    else if (state == ResponseState.Cancel) {
	        print("cancel !");
	    }
	}
	
	/// <summary>
	/// Callback for every shareContent call in this class: success logs the returned share info as
	/// JSON, failure logs the error code and message, and cancel logs a short notice; any other
	/// state is ignored.
	/// </summary>
	private void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end) {
	  if (state == ResponseState.Success)
	  {
	   print("分享成功");
	    print(MiniJSON.jsonEncode(shareInfo));
	  }
	  else if (state == ResponseState.Fail)
	  { 
	    print("分享失败");
	    print("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
	  }
	  else if (state == ResponseState.Cancel)
	  {
	   print("cancel !");
	  }
	}
	
	/// <summary>
	/// Same pattern as the other handlers, except that the success payload is an ArrayList, which
	/// is JSON-encoded as a whole.
	/// </summary>
	private void GetFriendsResultHandler(ResponseState state, PlatformType type, ArrayList friends, Hashtable error) {
	    if (state == ResponseState.Success) {
	        print ("share result :");
	        print(MiniJSON.jsonEncode(friends));
	    }
	    else if (state == ResponseState.Fail) { 
	        print("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
	    }
	    else if (state == ResponseState.Cancel) {
	        print("cancel !");
	    }
	}

	private void GetTokenResultHandler(ResponseState state, PlatformType type, Hashtable credential, Hashtable error) {
	    if (state == ResponseState.Success) {
	        print ("share result :");
	        print(MiniJSON.jsonEncode(credential));
	    }
	    else if (state == ResponseState.Fail) { 
	        print("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
	    }
	    else if (state == ResponseState.Cancel) {
	        print("cancel !");
	    }
	}


}
