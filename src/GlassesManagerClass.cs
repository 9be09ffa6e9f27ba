/*
 * Shows one chosen pair of glasses and builds a recommendation strip of the catalogue pairs that
 * suit the user's face shape. Awake registers the static _instance and resets every pair to
 * variant 0, disabling and hiding the comparison pairs. Start hides all catalogue pairs, shows
 * OriginalTry and fills the strip. Update rebuilds the strip whenever UseManagerClass reports a
 * face shape other than the one last used while TryPgae is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlassesManagerClass : MonoBehaviour {

	public static GlassesManagerClass _instance;
	public List<GlassesInfo> OriginalGlassesList;
	public List<GlassesInfo> ContrastGlassesList;
	public List<GlassesInfo> RecommendGlassesList;
	public GlassesInfo OriginalTry;
	public GlassesInfo ContrastTry;
	public GameObject ParentAddChild;
	public GameObject RecommendGlassesItem;
	/// <summary>
	/// Face shape the current strip was built for; Update compares the live shape against it.
	/// </summary>
	FaceShape TheFace;
	public GameObject TryPgae;
	public GameObject ScrollView;
	void Awake()
	{
		_instance=this;
        for (int i = 0; i < OriginalGlassesList.Count; i++)
        {
            OriginalGlassesList[i].GetComponent<SwitchGlassesMatrial>().SwitchGlassesMatrialEvent(0);
        }
        for (int i = 0; i < ContrastGlassesList.Count; i++)
        {
            ContrastGlassesList[i].GetComponent<SwitchGlassesMatrial>().SwitchGlassesMatrialEvent(0);
            ContrastGlassesList[i].GetComponent<SwitchGlassesMatrial>().enabled = false;
            ContrastGlassesList[i].gameObject.SetActive(false);
        }
	}

    // Use this for initialization
    void Start()
    {
        OnDisableAllOriginalGlassesFun();
        InitOriginalTryFun();
        AddRecommendGlasses();
    }
	
	// Update is called once per frame
	void Update () 
	{
        if (TheFace != UseManagerClass._instance.FitforFace && TryPgae.activeSelf)
        {
            // Items are found by their ThisGlassesItemUrl component. The list is cleared so that
            // AddRecommendGlasses does not append the same pairs again.
            ThisGlassesItemUrl[] _tempArry = ParentAddChild.GetComponentsInChildren<ThisGlassesItemUrl>();
            for (int i = 0; i < _tempArry.Length; i++)
            {
                Destroy(_tempArry[i].gameObject);
                _tempArry[i] = null;
            }
            RecommendGlassesList.Clear();
            AddRecommendGlasses();
        }
	}

    void AddRecommendGlasses()
    {
        ScrollView.transform.localPosition = new Vector3(15.1f, ScrollView.transform.localPosition.y, ScrollView.transform.localPosition.z);
        // The face is recorded first, so Update stops rebuilding until the shape changes. The
        // filter below always passes sex 0.
        TheFace = UseManagerClass._instance.FitforFace;
        for (int i = 0; i < OriginalGlassesList.Count; i++)
        {
            if (OriginalGlassesList[i].FitforFace(UseManagerClass._instance.FitforFace, 0))
            {
                RecommendGlassesList.Add(OriginalGlassesList[i]);

            }
        }
        for (int i = 0; i < RecommendGlassesList.Count; i++)
        {
            GameObject temp_GlassesItem = NGUITools.AddChild(ParentAddChild, RecommendGlassesItem);
            temp_GlassesItem.transform.localPosition = new Vector3(ParentAddChild.transform.localPosition.x,
                                                                  ParentAddChild.transform.localPosition.y,
                                                                  ParentAddChild.transform.localPosition.z);
            // Index 0's preview is shown, so each recommended pair needs at least one variant
            // entry.
            temp_GlassesItem.GetComponentInChildren<UITexture>().mainTexture = RecommendGlassesList[i].GetGlassesTextures[0].PreviewImg;
            temp_GlassesItem.GetComponent<ThisGlassesItemUrl>().ThisItemURL = RecommendGlassesList[i].Url;
            // The grid is enabled after the last item to lay the items out. When no pair matches,
            // it is not enabled here.
            if (i == RecommendGlassesList.Count - 1)
            {
                ParentAddChild.GetComponent<UIGrid>().enabled = true;
            }
        }
    }

    public void OnDisableAllOriginalGlassesFun() 
	{
		for (int i = 0; i < OriginalGlassesList.Count; i++) 
		{
			OriginalGlassesList[i].gameObject.SetActive(false);

		}
	}
	public void InitOriginalTryFun()
	{
		OriginalTry.gameObject.SetActive (true);
	}

	public void OnDisableContrastGlassesFun() 
	{
		if(ContrastTry !=null)
		ContrastTry.gameObject.SetActive (false);

	}
	/// <summary>
	/// These methods keep at most one comparison pair visible: the previous one is hidden before
	/// the new one is shown and remembered.
	/// </summary>
	public void OnEnableContrastGlassesFun(GlassesInfo currentContrastTry) 
	{
		if(ContrastTry !=null)
		ContrastTry.gameObject.SetActive (false);

		currentContrastTry.gameObject.SetActive (true);
		ContrastTry = currentContrastTry;
	}
}
