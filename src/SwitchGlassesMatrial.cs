/*
 * Recolors a glasses model by replacing the materials on its child mesh renderers. Each renderer's
 * name selects one material array on this object's GlassesInfo component. The element at the given
 * index is then applied to every material slot of that renderer.
 */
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
	// Renderers whose names match no case keep their materials.
	MeshRenderer[] meshRenderers = this.GetComponentsInChildren<MeshRenderer>();
	
	for(int i = 0; i < meshRenderers.Length; i++){
	// For example, a renderer named leg01 with two slots and MaterialInt 1 ends up with
	// Leg01matrial[1] in both slots.
	switch (meshRenderers[i].name)
	{
	case "frame01":
	 // The current materials are read only for their count; a new array of that length is filled
	 // and assigned back, because edits to the returned array do not reach the renderer.
	 Material[] mats  = meshRenderers[i].materials;
	 Material[] mats1 = new Material[mats.Length];
		for (int j=0; j<mats1.Length; j++) {
			// MaterialInt must be a valid index into each array used; otherwise this throws, and
			// renderers later in the loop keep their old materials.
			mats1[j] =  gameObject.GetComponent<GlassesInfo>().Frame01matrial[MaterialInt];
		}
		meshRenderers[i].materials = mats1;
	  break;
	case "frame02":
	 Material[] mats2  = meshRenderers[i].materials;
	 Material[] mats3 = new Material[mats2.Length];
		for (int j=0; j<mats3.Length; j++) {
			mats3[j] =  gameObject.GetComponent<GlassesInfo>().Frame02matrial[MaterialInt];
		}
		meshRenderers[i].materials = mats3;
	  break;
	case "leg01":
	 Material[] mats4  = meshRenderers[i].materials;
	 Material[] mats5 = new Material[mats4.Length];
		for (int j=0; j<mats5.Length; j++) {
			mats5[j] =  gameObject.GetComponent<GlassesInfo>().Leg01matrial[MaterialInt];
		}
		meshRenderers[i].materials = mats5;

	  break;
	case "leg02":
	 Material[] mats6  = meshRenderers[i].materials;
	 Material[] mats7 = new Material[mats6.Length];
		for (int j=0; j<mats7.Length; j++) {
			mats7[j] =  gameObject.GetComponent<GlassesInfo>().Leg02matrial[MaterialInt];
		}
		meshRenderers[i].materials = mats7;
	  break;
	case "len01":
	 Material[] mats8  = meshRenderers[i].materials;
	 Material[] mats9 = new Material[mats8.Length];
		for (int j=0; j<mats9.Length; j++) {
			mats9[j] =  gameObject.GetComponent<GlassesInfo>().Lensmatrial[MaterialInt];
		}
		meshRenderers[i].materials = mats9;
	  break;
	case "pad01":
	 Material[] mats10  = meshRenderers[i].materials;
	 Material[] mats11 = new Material[mats10.Length];
		for (int j=0; j<mats11.Length; j++) {
			mats11[j] =  gameObject.GetComponent<GlassesInfo>().Padmatrial[MaterialInt];
		}
		meshRenderers[i].materials = mats11;
	  break;
	default:
	  break;
	}
	}
	
	
  }
}
