/*
 * Button handlers for the photo-taking page: closing returns to the try page, and both capture
 * buttons first register this page as the return page for the photo view.
 */
using UnityEngine;

public class TakingPicturePageManager : MonoBehaviour {
	
	public GameObject TryPage;
	
	public TakingPictureManagerClass TheTakingPictureManager;
	
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void CloseTakingPicturePageFun(){
		TryPage.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
	
	public void CaptureCameraFun(){
	 TheTakingPictureManager.SetBackPageFun(gameObject);
	 TheTakingPictureManager.CaptureCamera();
	}
	
	public void DeltaTimeCaptureCameraFun(){
	 TheTakingPictureManager.SetBackPageFun(gameObject);
	 TheTakingPictureManager.DeltaTimeCaptureCamera();
	}
	
}
