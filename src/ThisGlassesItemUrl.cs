/*
 * Holds a glasses item's URL string behind a plain get/set property.
 */
using UnityEngine;

public class ThisGlassesItemUrl : MonoBehaviour {
	
	private string thisItemURL;

	public string ThisItemURL {
		get {
			return this.thisItemURL;
		}
		set {
			thisItemURL = value;
		}
	}
}
