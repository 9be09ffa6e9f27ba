/*
 * Sends requests to one remote endpoint, each tagged with a param value that names the operation.
 * Every public *Fun method clears the shared result string and starts a coroutine. When the
 * request finishes, result holds the trimmed response body or the error text. Comment and
 * user-lookup requests then pass result on to the feedback page and to UseMobilePhoneManager; the
 * other requests only leave it in result. Other scripts reach this component through the static
 * _instance set in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class UnityForSQL : MonoBehaviour {
	
	public static UnityForSQL _instance;
	
	/// <summary>
	/// Shared by all requests, so when several overlap it holds whatever the last one to finish
	/// wrote.
	/// </summary>
	public string result;
	
	public string mainURL = "http://service.example/conn2db.jsp";
	
	public FeedbackInformation theFeedbackInformation;
	
	
	void Awake(){
	 // Set in Awake so it is available to other scripts' Start methods; if several instances
	 // exist, the last one to wake wins.
	 _instance = this;
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SQL_UserFun(string device_id="0", string abs_coord="0", string relat_coord="0", string td_coord="0", string face_type="0", string model="0", string system="0"){
	 result = string.Empty;
	 StartCoroutine(SQL_User(device_id,abs_coord,relat_coord,td_coord,face_type,model,system));
	}

	
	public void SQL_LoginFun(string device_id="0", string loc_lng="0", string loc_lat="0"){
	 result = string.Empty;
	 StartCoroutine(SQL_Login(device_id,loc_lng,loc_lat));
	}
	
	public void SQL_CommentFun(string device_id="0", string comment="0"){
	 result = string.Empty;
	 StartCoroutine(SQL_Comment(device_id,comment));
	}
	
	public void SQL_PurchaseFun(string device_id="0", string link="0"){
	 result = string.Empty;
	 StartCoroutine(SQL_Purchase(device_id,link));
	}
	
	public void SQL_R_UsersFun(string field="0", string value="0"){
	 result = string.Empty;
	 StartCoroutine(SQL_R_Users(field,value));
	}
	
	/// <summary>
	/// Posts a form with every argument as a field; each argument defaults to "0" when omitted, and
	/// abs_coord alone gets an explicit UTF-8 encoding.
	/// </summary>
	IEnumerator SQL_User(string device_id="0", string abs_coord="0", string relat_coord="0", string td_coord="0", string face_type="0", string model="0", string system="0"){

	  WWWForm form = new WWWForm();
	  form.AddField("param", "SQL_c_user");
	  form.AddField("device_id", device_id);
	  form.AddField("abs_coord", abs_coord,Encoding.UTF8);
	  form.AddField("relat_coord", relat_coord);
	  form.AddField("td_coord", td_coord);
	  form.AddField("face_type", face_type);
	  form.AddField("model", model);
	  form.AddField("system", system);

	  WWW www = new WWW(mainURL, form);
	  yield return www; 
		    if (www.error == null) {
				result = www.text.Trim();
		    } else {
				result = www.error;
		    } 
 
	}
	
	IEnumerator SQL_Login(string device_id="0", string loc_lng="0", string loc_lat="0"){
	  
	  // Login and user lookup send their values in a GET query string built by concatenation,
	  // while the other requests POST a form.
	  string url_login = mainURL + "?param=SQL_c_login&device_id="+ device_id +"&loc_lng="+ loc_lng +"&loc_lat="+ loc_lat;
	    
	  WWW www = new WWW(url_login);
	  yield return www;
		    if (www.error == null) {
				result = www.text.Trim();
		    } else {
				result = www.error;
		    } 

 
	}
	
	IEnumerator SQL_Comment(string device_id="0", string comment="0"){
	  

	  WWWForm form = new WWWForm();
	  form.AddField("param", "SQL_c_comment");
	  form.AddField("device_id", device_id);
	  form.AddField("comment", comment);
	  
	  WWW www = new WWW(mainURL, form);
	  yield return www;
		    if (www.error == null) {
				result = www.text.Trim();
		    } else {
				result = www.error;
		    } 
	  // Runs after both success and failure, so the feedback page also receives error text.
	  theFeedbackInformation.ShowResultInfo(result);
	}
	
	IEnumerator SQL_Purchase(string device_id="0", string link="0"){
	  

	  WWWForm form = new WWWForm();
	  form.AddField("param", "SQL_c_purchase");
	  form.AddField("device_id", device_id);
	  form.AddField("link", link);
	  
	  WWW www = new WWW(mainURL, form);
	  yield return www;
		    if (www.error == null) {
				result = www.text.Trim();
		    } else {
				result = www.error;
		    }  
 
	}
	
	IEnumerator SQL_R_Users(string field="0", string value="0"){
	  
	  string url_users = mainURL + "?param=SQL_r_users"+"&field="+ field +"&value="+ value;
	    
	  WWW www = new WWW(url_users);
	  yield return www;
		    if (www.error == null) {
				result = www.text.Trim();
		    } else {
				result = www.error;
		    }
		    
		// As with comments, the handler receives result whether it holds a response body or an
		// error message.
		UseMobilePhoneManager._instance.JudgeUseFun(result);  
 
	}
}
