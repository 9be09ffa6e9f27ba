/*
 * Takes a screenshot of the scene without the UI, either at once or after a countdown, saves it as
 * a PNG under the persistent data folder and shows it on the photo page. PhotoPath keeps the saved
 * file path for sharing. CurrentPage records which page to return to when the photo page closes.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class TakingPictureManagerClass : MonoBehaviour {
	
  public GameObject NGUIToolsObject;
  Texture2D TakingPicture;
  
  public GameObject TakingPicturePage;//拍照的页面
  public GameObject ComparePage;
  public GameObject ShowPhotoPage;//显示照片的页面
  public GameObject TryPage;
  public GameObject CurrentPage;//当前页面
  
  public UITexture ShowPhoto;
  
  float DeltaTime  = 4;
  public string PhotoPath;
  public UILabel  DeltaTimeLabel;
  
  	void Start () {
		
	}
  
  
  void Update(){
  if(DeltaTimeLabel.gameObject.activeSelf){
      DeltaTime  -= Time.deltaTime;
      // The cast truncates toward zero, so the label reads 3, 2, 1 and then 0 for about two
      // seconds (from 1 down to -1). The capture fires once DeltaTime reaches -1, roughly five
      // seconds after the label appears.
      if((int)DeltaTime == -1){
          DeltaTime  = 4;
          DeltaTimeLabel.gameObject.SetActive(false);
          CaptureCamera();
      }
      DeltaTimeLabel.text = "" + (int)DeltaTime;
   }
  }
  
  public void CaptureCamera(){
   StartCoroutine(GetCapture());
  }
  
  public void DeltaTimeCaptureCamera(){
   DeltaTimeLabel.gameObject.SetActive(true);
  }
  
  IEnumerator GetCapture(){
   // The UI root is hidden and the frame is allowed to finish rendering, so ReadPixels captures
   // only the scene; the UI is shown again afterwards.
   NGUIToolsObject.SetActive(false);
   yield return new WaitForEndOfFrame();
   
   int width  = Screen.width;
   int height = Screen.height;
 Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
 tex.ReadPixels(new Rect(0,0,width,height), 0,0,true);
 byte[] imagebytes = tex.EncodeToPNG();
 // GetLocalTime runs inside this expression and sets PhotoPath to this same file, whose name is a
 // 17-digit timestamp down to milliseconds, before the bytes are written.
 File.WriteAllBytes(CreateFolder(Application.persistentDataPath,"xiaojingxiuxiu")+"/"+GetLocalTime()+".png",imagebytes);    
 // The PNG has already been encoded from the uncompressed pixels, so compressing here only affects
 // the texture kept for display.
 tex.Compress(false);
 tex.Apply();
   NGUIToolsObject.SetActive(true);
		   
 // The previous photo texture is destroyed before it is replaced, so repeated captures don't pile
 // up textures in memory.
 if(TakingPicture != null){
   Destroy(TakingPicture);
 }
 TakingPicture = tex;
 ShowThePicture();
   
  }
  
  void ShowThePicture(){
   ShowPhotoPage.SetActive(true);
   ShowPhoto.mainTexture = TakingPicture;
   TakingPicturePage.SetActive(false);
  }
  
  public void CloseShowPhotoPage(){
    // With no recorded page, closing falls back to the try page.
    if(CurrentPage == null){
      TryPage.SetActive(true);
    }else{
      CurrentPage.SetActive(true);
    }
    ShowPhotoPage.SetActive(false);
  }
  
  public void SetBackPageFun(GameObject BackPage){
      if(BackPage == TakingPicturePage){
         CurrentPage = TakingPicturePage;
      }else if(BackPage == ComparePage){
         CurrentPage = ComparePage;
      }else{
      CurrentPage = TryPage;
      }
  }

  //获取本地系统时间
  private string GetLocalTime(){
      string LocalTime = DateTime.Now.ToString("yyyyMMddHHmmssfff"); 
	  PhotoPath = CreateFolder(Application.persistentDataPath,"xiaojingxiuxiu")+"/"+LocalTime+".png";
      return LocalTime;
  }
  
  private string CreateFolder(string path, string FolderName){
	  string newFolderPath = path + "/" + FolderName;
	  if(!Directory.Exists(newFolderPath))
	  {
	   Directory.CreateDirectory(newFolderPath);   
	  }
	  return newFolderPath;
  }
  
}
