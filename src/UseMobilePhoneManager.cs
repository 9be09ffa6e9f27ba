/*
 * Starts location services and asks UnityForSQL for users with this device's identifier;
 * JudgeUseFun logs a login with the last longitude and latitude only when the answer parses as a
 * count above zero, and GetUseOtherInfoFun registers the face coordinates and type with the device
 * model and system.
 */
using UnityEngine;

public class UseMobilePhoneManager : MonoBehaviour {

	public static UseMobilePhoneManager _instance;

	public string DeviceID
	{
		get { return SystemInfo.deviceUniqueIdentifier; }
	}

	void Awake()
	{
		_instance = this;
	}

	void Start () {
		Input.location.Start();
		UnityForSQL._instance.SQL_R_UsersFun("device_id", DeviceID);
	}

	///已登记的设备记录本次登录
	public void JudgeUseFun(string result)
	{
		int userCount;
		if (int.TryParse(result, out userCount) && userCount > 0)
		{
			UnityForSQL._instance.SQL_LoginFun(DeviceID, Input.location.lastData.longitude.ToString(), Input.location.lastData.latitude.ToString());
		}
	}

	///脸型检测后登记用户信息
	public void GetUseOtherInfoFun(string abs_coord, string relat_coord, string td_coord, string faceType)
	{
		UnityForSQL._instance.SQL_UserFun(DeviceID, abs_coord, relat_coord, td_coord, faceType, SystemInfo.deviceModel, SystemInfo.operatingSystem);
	}
}
