/*
 * Keeps the user's face shape on a static, last-awakened instance.
 */
using UnityEngine;

public class UseManagerClass : MonoBehaviour {

	public static UseManagerClass _instance;
	//用户的脸型
	public FaceShape FitforFace;

	void Awake()
	{
		_instance = this;
	}
}
