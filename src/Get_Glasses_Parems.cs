//-----------------------------------
//根据人脸特征点计算眼镜参考尺寸
//-----------------------------------
using UnityEngine;
using System;

public class Get_Glasses_Parems : MonoBehaviour
{
    /// <summary>
    /// Needs at least 15 floats, read as five consecutive x,y,z points; anything after index 14 is
    /// ignored.
    /// </summary>
    public static int[] Glasses_params(float[] features)
    {
        int[] params_Glasses = new int[3];


        Vector3 coor_BridgeFrom = new Vector3(features[0], features[1], features[2]);
        Vector3 coor_BridgeTo = new Vector3(features[3], features[4], features[5]);
        Vector3 coor_CenterLens = new Vector3(features[6], features[7], features[8]);
        Vector3 coor_ZuoZhenZuo = new Vector3(features[9], features[10], features[11]);
        Vector3 coor_ZuoZhen = new Vector3(features[12], features[13], features[14]);
        //根据经验公式
        params_Glasses[0] = Convert.ToInt32(23.22 + 0.21799981 * ((coor_CenterLens - coor_ZuoZhenZuo).magnitude * 1000) + 0.66987637 * ((coor_BridgeFrom - coor_BridgeTo).magnitude * 1000));
        // For example, a bridge distance of 0.018 gives 12.09 + 0.21235556 × 18 ≈ 15.91, which is
        // stored as 16.
        params_Glasses[1] = Convert.ToInt32(12.09 + 0.21235556 * ((coor_BridgeFrom - coor_BridgeTo).magnitude * 1000));
        params_Glasses[2] = Convert.ToInt32(121.44 + 0.1996707 * (coor_ZuoZhenZuo - coor_ZuoZhen).magnitude * 1000d);
    
        return params_Glasses;
    }
}
