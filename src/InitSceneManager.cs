/*
 * Runs a loading animation: a random flock of birds drifts left and wraps around, their sprites
 * flap, and a row of dots fills one at a time. Start spawns the birds, collects every UISprite
 * under Bird_Container and schedules the flapping and the dots. Update moves those sprites each
 * frame.
 */
using UnityEngine;

public class InitSceneManager : MonoBehaviour {

	public GameObject[] BirdType;
	public GameObject ParentAddChild;
	public GameObject[] BirdArr;
	public UISprite[] BirdFlyArr;
	public GameObject[] PointArr;
	int runID = 0;
	
	// Use this for initialization
	void Start () 
	{
		for (int i = 0; i < PointArr.Length; i++)
		{
			PointArr[i].gameObject.SetActive(false);
		}
		
		
		// Integer Random.Range excludes its maximum, so 3 to 6 birds are made. Each comes from one
		// of the first three BirdType prefabs, is placed 120 units further right per index, and
		// gets a scale from 0.6 to 1.
		int TempBirdCount = Random.Range(3,7);
		
		for (int i = 0; i < TempBirdCount; i++)
		{
			int Temp_RandomBirdIndex=Random.Range(0,3);
			GameObject Temp_BirdObj= NGUITools.AddChild(ParentAddChild, BirdType[Temp_RandomBirdIndex]);
			Temp_BirdObj.transform.localPosition = new Vector3(BirdType[Temp_RandomBirdIndex].transform.localPosition.x+(i*120),
			                                                   BirdType[Temp_RandomBirdIndex].transform.localPosition.y,
			                                                   BirdType[Temp_RandomBirdIndex].transform.localPosition.z);
			float TempBirdScale = Random.Range(0.6f,1f);
			Temp_BirdObj.transform.localScale = new Vector3(TempBirdScale,TempBirdScale,TempBirdScale);
		}
		BirdFlyArr =GameObject.Find("Bird_Container").GetComponentsInChildren<UISprite>();
		InvokeRepeating("BirdFlyFun",0.0f,0.5f);
		InvokeRepeating("LoadRunFun", 0.0f,0.3f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (BirdFlyArr != null) 
		{
			for (int i = 0; i < BirdFlyArr.Length; i++) 
			{
				// This keeps birds in a vertical band. At 200 or above a bird is set back to 198,
				// and at 160 or below to 162. Otherwise it moves 1.8 left and up to 3 up or down.
				if (BirdFlyArr [i].transform.localPosition.y >= 200.0f) {
					BirdFlyArr [i].transform.localPosition = new Vector3 (BirdFlyArr [i].transform.localPosition.x - 1.5f, 198.0f, BirdFlyArr [i].transform.localPosition.z);
				} else if (BirdFlyArr [i].transform.localPosition.y <= 160.0f) {
					BirdFlyArr [i].transform.localPosition = new Vector3 (BirdFlyArr [i].transform.localPosition.x - 1.5f, 162.0f, BirdFlyArr [i].transform.localPosition.z);
				} else {
					BirdFlyArr [i].transform.localPosition -= new Vector3 (1.8f, Random.Range(-3.0f, 3.0f), 0.0f);
				}
			}

			// The last sprite counts as the rear of the flock. Once it passes a threshold drawn
			// between -720 and -480, all sprites jump to a random x from 480 to 720, spaced 120
			// apart, keeping their heights.
			if (BirdFlyArr [BirdFlyArr.Length - 1].transform.localPosition.x <= Random.Range(-480.0f,-720.0f)) 
			{
				float Temp_RandomX = Random.Range(480.0f,720.0f);
				for (int i = 0; i < BirdFlyArr.Length; i++)
				{
					BirdFlyArr[i].transform.localPosition=new Vector3(Temp_RandomX+(120 * i),BirdFlyArr[i].transform.localPosition.y,BirdFlyArr[i].transform.localPosition.z);
				}
			}
		}
	}
	void BirdFlyFun()
	{
		for (int i = 0; i < BirdFlyArr.Length; i++)
		{
			// Switches frame 01 and 02 within the A, B and C families; for example, Init_bird_B02
			// becomes Init_bird_B01.
			if(BirdFlyArr[i].GetComponent<UISprite>().spriteName.Contains("Init_bird_A0"))
			{
				if(BirdFlyArr[i].GetComponent<UISprite>().spriteName=="Init_bird_A01")
					BirdFlyArr[i].GetComponent<UISprite>().spriteName="Init_bird_A02";
				else
					BirdFlyArr[i].GetComponent<UISprite>().spriteName="Init_bird_A01";
			}
			if(BirdFlyArr[i].GetComponent<UISprite>().spriteName.Contains("Init_bird_B0"))
			{
				if(BirdFlyArr[i].GetComponent<UISprite>().spriteName=="Init_bird_B01")
					BirdFlyArr[i].GetComponent<UISprite>().spriteName="Init_bird_B02";
				else
					BirdFlyArr[i].GetComponent<UISprite>().spriteName="Init_bird_B01";
			}
			if(BirdFlyArr[i].GetComponent<UISprite>().spriteName.Contains("Init_bird_C0"))
			{
				if(BirdFlyArr[i].GetComponent<UISprite>().spriteName=="Init_bird_C01")
					BirdFlyArr[i].GetComponent<UISprite>().spriteName="Init_bird_C02";
				else
					BirdFlyArr[i].GetComponent<UISprite>().spriteName="Init_bird_C01";
			}
		}

	}
	/// <summary>
	/// Each call shows one more dot, and all are hidden when the index wraps to 0. With three dots
	/// the pattern is one, two, three, then one again.
	/// </summary>
	void LoadRunFun()
	{
		if (runID == 0)
		{
			for (int i = 0; i < PointArr.Length; i++)
			{
				PointArr[i].gameObject.SetActive(false);
			}
		}
		PointArr[runID].gameObject.SetActive(true);
		runID++;
		if (runID == PointArr.Length) 
		{
			runID = 0;
		}
	}
}
