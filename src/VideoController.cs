using UnityEngine;

public class VideoController : MonoBehaviour {
	public Tracker Tracker;

    float aspect;

	Vector3 scale;

	Vector3 offset;
	
    void Start () {
	
    }
	
    // Update is called once per frame
    void Update () {
        //调整视频选项  ：texture scale and position
        if (Tracker != null){
        	
        	// Stretches the quad so that only the ImageWidth × ImageHeight part of the
        	// power-of-two texture fills the view. For example, 480×640 in 512×1024 gives ratiox ≈
        	// 1.067 and ratioy 1.6. Recomputed every frame.
        	float ratiox = (float)Tracker.TexWidth / Tracker.ImageWidth;
			float ratioy = (float)Tracker.TexHeight / Tracker.ImageHeight;
			
			float ar = (float)Tracker.ImageWidth/Tracker.ImageHeight;
        	float height = 100.0f;
			float width = height / ar;
			float xscale = (float)(Tracker.TexWidth - Tracker.ImageWidth) / Tracker.TexWidth;
            //non-uniform scaling and -ve scaling in x to mirror the video
			scale = new Vector3(-height*ratiox, width*ratioy, 1.0f);
			offset = new Vector3((ratioy*width*xscale/2.0f), (width-scale.y)/2.0f, 100);
			
			this.gameObject.transform.localScale = scale;
            this.gameObject.transform.position = offset;
            
        }
    }
}
