/*
 * Switches between one full-screen view and a two-view comparison by resizing the first camera
 * pair's viewport and toggling the second camera pair and the second glasses model.
 */
using UnityEngine;

public class SplitScreenToContrast : MonoBehaviour {
	public Camera MainCamera01;
	public Camera VideoCamera01;
	private GameObject GlassesModel01;
	
	
	public Camera MainCamera02;
	public Camera VideoCamera02;
	public GameObject GlassesModel02;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//分屏用于真实效果的对比
	public void SplitScreenForTrueEvent(){
		//更改第一视角
		MainCamera01.rect  = new Rect(0f,0.5f,1.2f,0.5f);
		VideoCamera01.rect = new Rect(0,0.5f,1.2f,0.5f);
		
		//打开第二视角
		MainCamera02.gameObject.SetActive (true);
		VideoCamera02.gameObject.SetActive (true);
		// Viewport rects are normalized (x, y, width, height): the first pair sits in the top half
		// (y from 0.5) and the second pair in the bottom half (y from 0), each 1.2 screen-widths
		// wide.
		MainCamera02.rect  = new Rect(0,0,1.2f,0.5f);
		VideoCamera02.rect = new Rect(0,0,1.2f,0.5f);
		
		
		//打开第二眼镜的显示
		GlassesModel02.gameObject.SetActive (true);
		
	}
	
	public void SplitScreenForFalseEvent(){
		// Restores the first pair to the whole screen with rect (0,0,1,1) and hides everything the
		// split turned on.
		MainCamera01.rect  = new Rect(0,0,1.0f,1.0f);
		VideoCamera01.rect = new Rect(0,0,1.0f,1.0f);
		
		MainCamera02.gameObject.SetActive (false);
		VideoCamera02.gameObject.SetActive (false);
		
		GlassesModel02.gameObject.SetActive (false);
		
	}
}
