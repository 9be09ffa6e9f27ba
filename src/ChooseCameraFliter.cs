/*
 * Caches the main camera at start and holds a list of filter behaviours; it draws nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChooseCameraFliter : MonoBehaviour{
	Camera maincamera;
	public List <MonoBehaviour> CameraFilter = new List<MonoBehaviour>();
	void Start(){
		maincamera = Camera.main.GetComponent<Camera>();
	}

	void OnGUI(){
	}
}
