/*
 * Button handlers for the try page that switch to other pages, open the current item's Url
 * externally, or leave for another scene.
 */
using UnityEngine;

public class TryPageButtonManager : MonoBehaviour {
	
	public GameObject TakingPicturePage;
	public GameObject FeedbackInformation;
	public Tracker DalravexTracker;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void TakingPicturePageFun(){
		TakingPicturePage.SetActive(true);
		gameObject.SetActive(false);
	}
	
	///跳转到淘宝网购物车
	public void ShoppingCarFun(){
	   Application.OpenURL(GlassesManagerClass._instance.OriginalTry.Url);
	}
	
	///跳转会小猫AI进行找一找
	public void CatAIFun(){
	   // The tracker is stopped before the scene load, and the value 3 is stored under SceneID in
	   // PlayerPrefs before build index 2 is loaded.
	   DalravexTracker.StopTracker();
	   PlayerPrefs.SetInt("SceneID",3);
	   Application.LoadLevel(2);
	   
	}
	
	///跳转到意见反馈界面
	public void FeedbackInformationFun(){
	   FeedbackInformation.gameObject.SetActive(true);
	   gameObject.SetActive(false);
	}
	
}
