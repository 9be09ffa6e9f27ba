/*
 * Drives a native face tracker from the front camera and moves scene objects with the head pose it
 * reports. Start loads the native library, unzips data, opens a WebCamTexture, initialises the
 * tracker with a config path, records each controllable object's starting pose and passes the
 * camera frame geometry to the plugin. Each Update then copies the newest camera frame into the
 * plugin and reads back translation, rotation and status. It offsets the objects by that pose,
 * sets the main camera's field of view from the reported focus, and binds a texture for the plugin
 * to draw into. Pausing the application stops camera and tracker and resuming restarts them, while
 * the feature-point helpers and GetFaceShape read landmark positions on demand.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class Tracker : MonoBehaviour
{

	public const int MaxVertices = 256;
	public const int MaxTriangles = 256;
	
    /// <summary>
    /// Unzip is called in Start before the tracker is initialised.
    /// </summary>
    public JarUnzipper Unzipper;
    public Transform[] ControllableObjects;
    /// <summary>
    /// Filled in Start; Update adds the tracked pose to these rather than replacing the objects'
    /// placement.
    /// </summary>
    private Vector3[] startingPositions;
    private Vector3[] startingRotations;
    public string ConfigFile = "HT - LowPerformance.cfg"; 
    public string AviFile = "subjectB1-320x240.avi";
    public string ImageFile = "image.jpg"; 
    /// <summary>
    /// Requested capture size; Start overwrites both with the running camera texture's dimensions,
    /// ImageWidth taking its height and ImageHeight its width, and the field-of-view and
    /// texture-size code in Update reads these values.
    /// </summary>
    public int ImageWidth = 288;
    public int ImageHeight = 352;
    /// <summary>
    /// Recomputed once in Update as the next power of two of the image size when the texture is
    /// first created; VideoController reads them to scale its video quad.
    /// </summary>
    public int TexWidth = 512;
    public int TexHeight = 512;
    public Material CameraViewMaterial;
    /// <summary>
    /// Written every Update from _get3DData; TrackerActive is true whenever the returned status is
    /// non-zero.
    /// </summary>
    public bool TrackerActive;
    public Vector3 Translation;
    public Vector3 Rotation;
    public float Focus;

	public int VertexNumber;
	public Vector3[] Vertices;
	
    public int TriangleNumber;	
	public int[] Triangles;
	
	public Vector2[] TexCoords;

    private MeshFilter meshFilter;
    private Texture2D texture;
	
	/// <summary>
	/// Sized to match the SizeConst values on _getFaceModel: 256 vertices as x, y, z floats (768),
	/// 768 triangle indices, and 256 u, v pairs (512).
	/// </summary>
	private float[] vertices = new float[768];
	private int[] triangles = new int[768];
	private float[] texCoords = new float[512];
	
    private bool clicked;
    private string resultsLabel = string.Empty;
    public GUIStyle labelStyle = new GUIStyle();
	
    public int TrackerStatus;
    public int DisplayStatus;

    public GameObject warningText;

    /// <summary>
    /// Flat list of group and index pairs, read two entries at a time by the parameterless
    /// feature-point methods.
    /// </summary>
    private readonly int[] featureindex = new int[]{2, 1, 2, 2, 2, 3, 2, 4, 2, 5, 2, 6, 2, 7, 2, 8, 2, 9, 2, 10, 2, 11, 2, 12, 2, 13, 2, 14, 3, 1, 3, 2, 3, 3, 3, 4, 3, 5, 3, 6, 3, 7, 3, 8, 3, 9, 3, 10, 3, 11, 3, 12, 3, 13, 3, 14, 4, 1, 4, 2, 4, 3, 4, 4, 4, 5, 4, 6, 5, 1, 5, 2, 5, 3, 5, 4, 6, 1, 6, 2, 6, 3, 6, 4, 7, 1, 8, 1, 8, 2, 8, 3, 8, 4, 8, 5, 8, 6, 8, 7, 8, 8, 8, 9, 8, 10, 9, 1, 9, 2, 9, 3, 9, 4, 9, 5, 9, 6, 9, 7, 9, 8, 9, 9, 9, 10, 9, 11, 9, 12, 9, 13, 9, 14, 10, 1, 10, 2, 10, 3, 10, 4, 10, 5, 10, 6, 10, 7, 10, 8, 10, 9, 10, 10, 11, 1, 11, 2, 11, 3, 11, 4, 11, 5, 11, 6};


    const string dllFaceTracker = "VisageVision";  
    const string dllWrapper = "DalravexTrackerUnityPlugin";  

    #region DLLImports_Wrapper

    [DllImport(dllFaceTracker, EntryPoint = "_loadVisageVision")]

    private static extern void _loadVisageVision();

    [DllImport(dllWrapper, EntryPoint = "_initTracker")]

    private static extern void _initTracker(string configuration, int width, int height);

    [DllImport(dllWrapper, EntryPoint = "_startTracker")]

    private static extern void _startTracker();


    [DllImport(dllWrapper, EntryPoint = "_stopTracker")]

    private static extern void _stopTracker();

    [DllImport(dllWrapper, EntryPoint = "_getTrackingResults")]

    private static extern string _getTrackingResults();

    [DllImport(dllWrapper, EntryPoint = "_bindTexture")]

    private static extern void _bindTexture(int texID);

    /// <summary>
    /// Update passes the public Translation, Rotation and TrackerStatus fields here directly, so
    /// they are overwritten every frame.
    /// </summary>
    [DllImport(dllWrapper, EntryPoint = "_get3DData")]

    private static extern void _get3DData(out float tx, out float ty, out float tz, out float rx, out float ry, out float rz, out int status);

    [DllImport(dllWrapper, EntryPoint = "_getCameraInfo")]

    private static extern void _getCameraInfo(out float focus);

    /// <summary>
    /// The plugin fills caller-owned buffers, so the arrays passed must be at least as long as each
    /// SizeConst.
    /// </summary>
    [DllImport(dllWrapper, EntryPoint = "_getFaceModel")]

    private static extern bool _getFaceModel(out int vertexNumber, [MarshalAs(UnmanagedType.LPArray, SizeConst=768)] float[] vertices, out int triangleNumber, [MarshalAs(UnmanagedType.LPArray, SizeConst=768)] int[] triangles, [MarshalAs(UnmanagedType.LPArray, SizeConst=512)] float[] texCoords);

    [DllImport(dllWrapper, EntryPoint = "_isAutoStopped")]

    private static extern bool _isAutoStopped();
	
	[DllImport(dllWrapper, EntryPoint = "_trackFromImage")]

    private static extern void _trackFromImage(int width, int height, int orientation,int flip);
	
	/// <summary>
	/// Takes the raw pixel array; camData is sized to width times height of the camera texture
	/// after _trackFromImage has been given that geometry.
	/// </summary>
	[DllImport(dllWrapper, EntryPoint = "_writeFrame")]

    private static extern void _writeFrame(Color32[] pixelData);
	
	    /// <summary>
	    /// Each feature-point call takes parallel group and index arrays of length number and fills
	    /// positions with two floats per point for 2D and three for 3D.
	    /// </summary>
	    [DllImport(dllWrapper, EntryPoint = "_getFeaturePoints2D")]

    private static extern bool _getFeaturePoints2D(int number, int[] groups, int[] indices, float[] positions);

    [DllImport(dllWrapper, EntryPoint = "_getFeaturePoints3D")]

    private static extern bool _getFeaturePoints3D(int number, int[] groups, int[] indices, float[] positions);

    [DllImport(dllWrapper, EntryPoint = "_getFeaturePoints3DRelative")]

    public static extern bool _getFeaturePoints3DRelative(int number, int[] groups, int[] indices, float[] positions);
 
    #endregion

    public WebCamTexture camTex;
    public Color32[] camData;
    public byte[] pixels;
    public bool trackingStarted;
    public WebCamDevice device;

    public int orientation;

    public new Renderer renderer;

    void Start(){
		// The native library is loaded before any wrapper call is made.
		_loadVisageVision();
		
        Unzipper.Unzip();
        
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        warningText.GetComponent<Renderer>().enabled = false;
      
        Debug.Log(ImageWidth + " " + ImageHeight);
        
        Translation = new Vector3(0, 0, 0);
        Rotation = new Vector3(0, 0, 0);

        trackingStarted = false;
        // get front camera
        WebCamDevice[] devices = WebCamTexture.devices;
        // Takes the first front-facing camera; if none is found, device keeps its default value.
        foreach (WebCamDevice cam in devices)
        {
            if (cam.isFrontFacing)
            {
                device = cam;
                break;
            }
        }

        // init the cam

        camTex = new WebCamTexture(device.name, ImageWidth, ImageHeight, 300);        
        // Play comes before the sizes are read so ImageWidth and ImageHeight come from the running
        // camera.
        camTex.Play();
        ImageWidth = camTex.height;
        ImageHeight = camTex.width;
		
        // Initialisation uses the dimensions just taken from the camera texture.
        InitializeTracker(Application.persistentDataPath + "/" + ConfigFile);
        
        //read the controllable objects original values so we can make relative changes in the tracking mode
        startingPositions = new Vector3[ControllableObjects.Length];
        startingRotations = new Vector3[ControllableObjects.Length];
        // Objects start hidden and are shown by Update only while the tracker status is non-zero.
        for (var i = 0; i < ControllableObjects.Length; i++)
        {
            startingPositions[i] = ControllableObjects[i].transform.position;
            startingRotations[i] = ControllableObjects[i].transform.rotation.eulerAngles;

            ControllableObjects[i].gameObject.SetActive(false);
        }

        // init the image arrays
        orientation = camTex.videoRotationAngle;
        int flip = 0;
        // flip is 1 for a front-facing device and 0 otherwise.
        if (device.isFrontFacing){
            flip = 1;
        }
        // The plugin learns the frame geometry before the first _writeFrame; camData then holds
        // one Color32 per pixel, e.g. 640 by 480 gives 307200 entries.
        _trackFromImage(camTex.width,camTex.height,orientation,flip);
        camData = new Color32[camTex.width * camTex.height];

        // trackingStarted gates the frame upload in Update, so no pixels are sent before the
        // buffer above exists.
        trackingStarted = true;
        clicked = true;
    }
	
    void OnGUI() {
       
    }

    void Update(){
    	
    	// Escape stops the native tracker before quitting.
    	if (Input.GetKeyDown(KeyCode.Escape)){
            _stopTracker();
            // Quit the application
            Application.Quit();
          
        }

        // Pixels are copied and sent only on frames where the camera delivered new data.
        if (camTex.didUpdateThisFrame && trackingStarted)
        {   
            camTex.GetPixels32(camData);
            _writeFrame(camData);    
        }

        // The pose is read every frame even when no new camera frame was sent; a status of 0 hides
        // every controllable object below.
        _get3DData(out Translation.x, out Translation.y, out Translation.z, out Rotation.x, out Rotation.y, out Rotation.z, out TrackerStatus); 

        TrackerActive = TrackerStatus != 0;
        
        if (TrackerActive){
            //for each selected object apply the translation and rotation (since the object might not be at the identity as far as position and rotation goes)
            for (var i = 0; i < ControllableObjects.Length; i++)
            {
                ControllableObjects[i].gameObject.SetActive(true);

                // Position is start plus translation and rotation adds Euler angles per axis, e.g.
                // a start of (0, 90, 0) with a tracked (10, 5, 0) gives Euler (10, 95, 0).
                ControllableObjects[i].transform.position = startingPositions[i] + Translation;
                ControllableObjects[i].transform.rotation = Quaternion.Euler(startingRotations[i].x + Rotation.x, startingRotations[i].y + Rotation.y, startingRotations[i].z + Rotation.z);
            }
            // This object takes the raw pose with no starting offset.
            transform.position = Translation;
            transform.rotation = Quaternion.Euler(Rotation.x, Rotation.y, Rotation.z);
        }
        else{
            for (var i = 0; i < ControllableObjects.Length; i++)
            {
                ControllableObjects[i].gameObject.SetActive(false);
            }
        }

        _getCameraInfo(out Focus);
        // ar is width over height; tf is 1/ar when wider than tall, else 1. The factor 114.59156
        // equals 360/π, so the view angle is twice atan(tf/Focus) in degrees: 352 by 288 gives ar
        // about 1.222 and tf about 0.818, and with Focus 1 about 78.6 degrees. Focus 0 makes tf/0
        // infinite and yields 180.
        float ar = (float)ImageWidth / ImageHeight;
        float tf = ImageWidth > ImageHeight ? 1.0f / ar : 1.0f;
        Camera.main.fieldOfView = 114.59156f * Mathf.Atan(tf / Focus);
		
        if (texture == null){
          // Rounds each image dimension up to a power of two, e.g. 288 gives log2 about 8.17,
          // ceiling 9, so 512; this runs once because texture is non-null afterwards.
          TexWidth = Convert.ToInt32(Math.Pow(2, Math.Ceiling(Math.Log(ImageWidth) / Math.Log(2))));
		  TexHeight = Convert.ToInt32(Math.Pow(2, Math.Ceiling(Math.Log(ImageHeight) / Math.Log(2))));

            texture = new Texture2D(TexWidth, TexHeight, TextureFormat.RGB24, false);

        }

        // The texture is assigned to both materials and bound to the plugin only while tracking
        // reports a face; exceptions are logged so the rest of Update still runs.
        if (texture != null && TrackerStatus != 0){

            try{

                CameraViewMaterial.SetTexture("_MainTex", texture);
                renderer.material.SetTexture("_MainTex", texture);
                _bindTexture(texture.GetNativeTextureID());
            }
            catch (Exception e){
                Debug.Log(e.Message);
            }

        }

        // Fetched every frame and stored in resultsLabel.
        resultsLabel = _getTrackingResults();
    }
 	
 	/// <summary>
 	/// Splits a flat pair list into groups and indices, e.g. {2, 1, 3, 5} gives groups {2, 3} and
 	/// indices {1, 5} and a 4-float result; an odd trailing entry is ignored by the integer
 	/// division.
 	/// </summary>
 	public float[] GetFeaturePoints2D(int[] points){
		int number = points.Length/2;
		int[] groups = new int[number];
 		int[] indices = new int[number];
		for (int i = 0; i < number;i++){
			groups[i] = points[i*2];
			indices[i] = points[i*2+1];
		}
		float[] positions = new float[number*2];
		_getFeaturePoints2D(number,groups,indices,positions);
		return positions;
	}
	
	
	/// <summary>
	/// Returns every featureindex point as a slash-joined string of x, y values.
	/// </summary>
	public string GetFeaturePoints2D(){
		return FloatArrToString(GetFeaturePoints2D(featureindex));
	}
	
	/// <summary>
	/// Same pair splitting as the 2D method, but three floats per point.
	/// </summary>
	public float[] GetFeaturePoints3D(int[] points){
		int number = points.Length/2;
		int[] groups = new int[number];
 		int[] indices = new int[number];
		for (int i = 0; i < number;i++){
			groups[i] = points[i*2];
			indices[i] = points[i*2+1];
		}
		float[] positions = new float[number*3];
		_getFeaturePoints3D(number,groups,indices,positions);
		return positions;
	}
	
	
	public string GetFeaturePoints3D(){
		return FloatArrToString(GetFeaturePoints3D(featureindex));
	}
	
	/// <summary>
	/// Same as GetFeaturePoints3D except that it calls the relative native variant.
	/// </summary>
	public float[] GetFeaturePoints3DRelative(int[] points){
		int number = points.Length/2;
		int[] groups = new int[number];
 		int[] indices = new int[number];
		for (int i = 0; i < number;i++){
			groups[i] = points[i*2];
			indices[i] = points[i*2+1];
		}
		float[] positions = new float[number*3];
		_getFeaturePoints3DRelative(number,groups,indices,positions);
		return positions;
	}
	
	public string GetFeaturePoints3DRelative(){
		return FloatArrToString(GetFeaturePoints3DRelative(featureindex));
	}
	
	/// <summary>
	/// Needs at least 36 floats, 12 points as x, y, z in order, or the copy throws
	/// IndexOutOfRangeException. Height is the vertical gap between rows 0 and 6 and width the
	/// horizontal gap between rows 2 and 10.
	/// </summary>
	public FaceShape GetFaceShape(float[] featurespoints){
			
		float[,] featurespoint = new float[12,3];
		for (int i = 0; i < 12;++i){
			for (int j = 0; j < 3;++j){
				featurespoint[i,j] = featurespoints[i*3+j];
			}
		}
		
		float faceheight = Math.Abs(featurespoint [0,1] - featurespoint [6,1]);
		float facewidth = Math.Abs(featurespoint [2,0] - featurespoint [10,0]);
		FaceShape shape = FaceShape.Oval;
		
		float zlength = Vector3.Magnitude(new Vector3(featurespoint [0,0] - featurespoint [6,0], featurespoint [0,1] - featurespoint [6,1], featurespoint [0,2] - featurespoint [6,2]));
		
		// Height 90 and width 50 gives 60 > 50, so Square. Height 60 and width 60 fails that test
		// but passes 66 > 60, so the row 4 to 6 slope test chooses Square or Round. Height 100 and
		// width 70 fails both and falls to the later tests.
		if (faceheight*2.0f/3 > facewidth){
			shape = FaceShape.Square;
		}else if (facewidth*1.1f > faceheight){
			// Square when the vertical drop from row 4 to row 6 is under a third of their
			// horizontal gap.
			if (Math.Abs(featurespoint [4,1] - featurespoint [6,1]) < Math.Abs(featurespoint [4,0] - featurespoint [6,0])*0.33){
				shape = FaceShape.Square;
			}else
			{
				shape = FaceShape.Round;
			}
		}else if (Math.Abs(featurespoint [4,1] - featurespoint [6,1]) < Math.Abs(featurespoint [4,0] - featurespoint [6,0])*0.33){
			shape = FaceShape.Base_Up_Triangle;
		}else if (Math.Abs(featurespoint [5,0] - featurespoint [6,0]) > Math.Abs(featurespoint [4,1] - featurespoint [6,1])*0.20f){
			shape = FaceShape.Oval;
		}else if (Math.Abs(featurespoint [11,0] - featurespoint [1,0]) > Math.Abs(featurespoint [10,1] - featurespoint [2,1])*2/3){
			shape = FaceShape.Base_Up_Triangle;
		}else
		{
			shape = FaceShape.Base_Down_Triangle;
		}
		
		return shape;
	}
 
	/// <summary>
	/// _initTracker receives the current ImageWidth and ImageHeight; the result is always true.
	/// </summary>
	private bool InitializeTracker(string config){
            _initTracker(config,ImageWidth,ImageHeight);
			return true;
	}
	
    private bool StartTrackingFromCam(){
                _startTracker();

                return true;
    }
    	
    /// <summary>
    /// Called on pause; StartTracker reverses it.
    /// </summary>
    public void StopTracker(){
      	  _stopTracker();
          camTex.Stop();
          clicked = false;
    }

    /// <summary>
    /// Restarts the camera, then re-reads rotation and size and reallocates camData so the plugin
    /// and the buffer match the restarted texture.
    /// </summary>
    public void StartTracker(){
    	camTex.Play();

        orientation = camTex.videoRotationAngle;
        int flip = 0;
        if (device.isFrontFacing)
        {
            flip = 1;
        }
        _trackFromImage(camTex.width,camTex.height,orientation,flip);
        camData = new Color32[camTex.width * camTex.height];
    	trackingStarted = true;
        clicked = true;
    }
    

    /// <summary>
    /// Pausing stops the tracker and camera, and resuming restarts them through StartTracker.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
    	if (pauseStatus){//暂停时
    		StopTracker();
    	}else
    	{
    		StartTracker();
    	}
    }
    
    
    /// <summary>
    /// Appends a slash after every value, e.g. {1.5, 2} gives "1.5/2/"; an empty array returns an
    /// empty string.
    /// </summary>
    private string FloatArrToString(float[] value){
    	string result = string.Empty;
    	foreach(float a  in value){
    		result = result + a + "/";
    	}
    	return result;
    }
 }
