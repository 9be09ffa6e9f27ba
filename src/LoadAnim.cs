/*
 * The cat's body sprite switches between body01 and body02 every CatRunSpeed seconds, and dots
 * fill one per second, clearing after the last. CatRunSpeed is read only when Start schedules the
 * repeat.
 */
using UnityEngine;

public class LoadAnim : MonoBehaviour
{
	public UISprite CatBody;
	public GameObject[] PointArr;
	int runID = 0;
	public float CatRunSpeed=0.2f;
	// Use this for initialization
	void Start ()
	{
		for (int i = 0; i < PointArr.Length; i++)
		{
			PointArr[i].gameObject.SetActive(false);
		}
		
		InvokeRepeating("CatRunFun", 0.0f,CatRunSpeed);
		InvokeRepeating("LoadRunFun", 0.0f,1.0f);

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void CatRunFun()
	{
		if (CatBody.spriteName == "body01")
		{
			CatBody.spriteName = "body02";
		}
		else
		{
			CatBody.spriteName = "body01";
		}
		
	}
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
