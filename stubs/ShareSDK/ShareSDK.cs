// Stand-in for the ShareSDK Unity plug-in (a social-network sharing service, not rebuilt): it
// checks that the platform was configured and that the image exists, prints the post, and
// answers the share callback with Success or Fail.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType { SinaWeibo, TencentWeibo, QQ, WeChat, WeChatMoments, WeChatFavorites, Renren }

    public enum ShareType { Auto }

    public enum ResponseState { Success, Fail, Cancel }

    public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

    public static class ShareSDK
    {
        static string callbackObjectName;
        static string appKey;
        static readonly Dictionary<PlatformType, Hashtable> platforms = new Dictionary<PlatformType, Hashtable>();

        public static void setCallbackObjectName(string objectName) { callbackObjectName = objectName; }
        public static void open(string key) { appKey = key; }
        public static void setPlatformConfig(PlatformType type, Hashtable config) { platforms[type] = config; }

        // The answer is sent to the callback object: with none in the scene, nobody hears it.
        public static void shareContent(PlatformType type, Hashtable content, ShareResultEvent resultHandler)
        {
            if (callbackObjectName == null || GameObject.Find(callbackObjectName) == null) return;
            string image = content["image"] as string;
            string problem = appKey == null || !platforms.ContainsKey(type) ? type + " is not configured"
                : image == null || !File.Exists(image) ? "no image " + image : null;
            if (problem != null)
            {
                resultHandler(ResponseState.Fail, type, null, new Hashtable { { "error_code", 1 }, { "error_msg", problem } }, true);
                return;
            }
            Debug.Log("Post to " + type + ": " + content["content"] + " image " + image + " url " + content["url"]);
            resultHandler(ResponseState.Success, type, content, null, true);
        }
    }

    public static class MiniJSON
    {
        public static string jsonEncode(object json) { return JsonSerializer.Serialize(json); }
    }
}
