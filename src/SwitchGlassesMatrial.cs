using UnityEngine;

public class SwitchGlassesMatrial : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
  public void SwitchGlassesMatrialEvent(int MaterialInt)
  {
	MeshRenderer[] meshRenderers = this.GetComponentsInChildren<MeshRenderer>();
	
	for(int i = 0; i < meshRenderers.Length; i++){
	switch (meshRenderers[i].name)
	{
	case "frame01":
	 MeshRenderer  glassesFrame01 = meshRenderers[i].GetComponent<MeshRenderer>();
	 Material[] mats  = glassesFrame01.materials;
	 Material[] mats1 = new Material[mats.Length];
		for (int j=0; j<mats1.Length; j++) {
			mats1[j] =  gameObject.GetComponent<GlassesInfo>().Frame01matrial[MaterialInt];
		}
		(meshRenderers[i].GetComponent<MeshRenderer>() as MeshRenderer).materials = mats1;
	  break;
	case "frame02":
	 MeshRenderer  glassesFrame02 = meshRenderers[i].GetComponent<MeshRenderer>();
	 Material[] mats2  = glassesFrame02.materials;
	 Material[] mats3 = new Material[mats2.Length];
		for (int j=0; j<mats3.Length; j++) {
			mats3[j] =  gameObject.GetComponent<GlassesInfo>().Frame02matrial[MaterialInt];
		}
		(meshRenderers[i].GetComponent<MeshRenderer>() as MeshRenderer).materials = mats3;
	  break;
	case "leg01":
	 MeshRenderer  glassesLeg01 = meshRenderers[i].GetComponent<MeshRenderer>();
	 Material[] mats4  = glassesLeg01.materials;
	 Material[] mats5 = new Material[mats4.Length];
		for (int j=0; j<mats5.Length; j++) {
			mats5[j] =  gameObject.GetComponent<GlassesInfo>().Leg01matrial[MaterialInt];
		}
		(meshRenderers[i].GetComponent<MeshRenderer>() as MeshRenderer).materials = mats5;

	  break;
	case "leg02":
	 MeshRenderer  glassesLeg02 = meshRenderers[i].GetComponent<MeshRenderer>();
	 Material[] mats6  = glassesLeg02.materials;
	 Material[] mats7 = new Material[mats6.Length];
		for (int j=0; j<mats7.Length; j++) {
			mats7[j] =  gameObject.GetComponent<GlassesInfo>().Leg02matrial[MaterialInt];
		}
		(meshRenderers[i].GetComponent<MeshRenderer>() as MeshRenderer).materials = mats7;
	  break;
	case "len01":
	 MeshRenderer  glassesLen = meshRenderers[i].GetComponent<MeshRenderer>();
	 Material[] mats8  = glassesLen.materials;
	 Material[] mats9 = new Material[mats8.Length];
		for (int j=0; j<mats9.Length; j++) {
			mats9[j] =  gameObject.GetComponent<GlassesInfo>().Lensmatrial[MaterialInt];
		}
		(meshRenderers[i].GetComponent<MeshRenderer>() as MeshRenderer).materials = mats9;
	  break;
	case "pad01":
	 MeshRenderer  glassesPad = meshRenderers[i].GetComponent<MeshRenderer>();
	 Material[] mats10  = glassesPad.materials;
	 Material[] mats11 = new Material[mats10.Length];
		for (int j=0; j<mats11.Length; j++) {
			mats11[j] =  gameObject.GetComponent<GlassesInfo>().Padmatrial[MaterialInt];
		}
		(meshRenderers[i].GetComponent<MeshRenderer>() as MeshRenderer).materials = mats11;
	  break;
	default:
	  break;
	}
	}
	
	
  }
}
