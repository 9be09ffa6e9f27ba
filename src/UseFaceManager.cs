/*
 * Shows the face shape stored in UseManagerClass as this button's sprite and lets the user pick a
 * new shape from a menu. The selection methods write the shared FitforFace value and hide the
 * menu. Update compares that value each frame with the last shape drawn and redraws on any change,
 * including changes made by other scripts.
 */
using UnityEngine;




public class UseFaceManager : MonoBehaviour {
	private UISprite TheUseFace;
	
	public GameObject FaceMenu;
	
	/// <summary>
	/// The last shape drawn; Start redraws from the shared value anyway, so this initial value only
	/// matters before Start runs.
	/// </summary>
	FaceShape useFace=FaceShape.Square;
	
	void Start () {
		TheUseFace = GetComponent<UISprite>();
		UpdateFaceFun();	
	}
	
	void Update () {
		
	 if(useFace!=UseManagerClass._instance.FitforFace){
	   UpdateFaceFun();
	 }	
	}

    void UpdateFaceFun(){
        
	useFace = UseManagerClass._instance.FitforFace;
    
	// Both the sprite and the UIButton's normal sprite are set to the same name; any unlisted
	// value falls back to Face05, the same as Square.
	switch (useFace)
	{
	      case FaceShape.Oval:
	      TheUseFace.spriteName = "Face04" ;
	       this.gameObject.GetComponent<UIButton>().normalSprite = "Face04" ;
	      break;
	     case FaceShape.Square:
	      TheUseFace.spriteName = "Face05" ;
	       this.gameObject.GetComponent<UIButton>().normalSprite = "Face05" ;
	      break;
	     case FaceShape.Round:
	      TheUseFace.spriteName = "Face08"; 
	       this.gameObject.GetComponent<UIButton>().normalSprite = "Face08" ;
	      break;
	     case FaceShape.Base_Up_Triangle:
	      TheUseFace.spriteName = "Face07"; 
	       this.gameObject.GetComponent<UIButton>().normalSprite = "Face07" ;
	      break;
	     case FaceShape.Base_Down_Triangle:
	      TheUseFace.spriteName = "Face01";
	       this.gameObject.GetComponent<UIButton>().normalSprite = "Face01" ;
	      break;
	     default:
	      TheUseFace.spriteName = "Face05";
	       this.gameObject.GetComponent<UIButton>().normalSprite = "Face05" ;
	      break;
	}
    
	}
       
	/// <summary>
	/// Hides the menu when this object is disabled, so the menu isn't left open when the button
	/// comes back.
	/// </summary>
	void OnDisable(){
		if(FaceMenu.activeSelf){
			HideFaceMenuFun();
		} 
	}

	public void ShowFaceMenuFun()
	{
		FaceMenu.gameObject.SetActive(true);
	} 
	
	public void HideFaceMenuFun()
	{
		FaceMenu.gameObject.SetActive(false);
	}
	
	public void UseSelect_Oval(){
		UseManagerClass._instance.FitforFace = FaceShape.Oval;
		HideFaceMenuFun();
	}
	
	public void UseSelect_Round(){
		UseManagerClass._instance.FitforFace = FaceShape.Round;
		HideFaceMenuFun();
	}
	
	public void UseSelect_Square(){
		UseManagerClass._instance.FitforFace = FaceShape.Square;
		HideFaceMenuFun();
	}
	
	public void UseSelect_Base_Down_Triangle(){
		UseManagerClass._instance.FitforFace = FaceShape.Base_Down_Triangle;
		HideFaceMenuFun();
	}
	
	public void UseSelect_Base_Up_Triangle(){
		UseManagerClass._instance.FitforFace = FaceShape.Base_Up_Triangle;
		HideFaceMenuFun();
	}
}
