/*
 * Fetches the remote settings once. When IsServerGoing is set and ServerProgress is 0, Update
 * starts LoadConfig, which copies every key of the config JSON into PlayerPrefs. It then reads
 * four SDK settings back into the statics and sets ServerProgress to 100.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class Server_Miririo : MonoBehaviour {

	public static int ServerProgress = 0;
	public static bool IsServerGoing = false;

	public static string isSDKNeed = string.Empty;
	public static string SDKKey = string.Empty;
	public static string SDKValue = string.Empty;
	public static string isLogControl = string.Empty;

	public static string reward_type = "-1";
	public static string reward_num = "0";

	public string CurrentChannel = "0";
	public bool LogShow = false;
	public bool OffLineMode = false;

	public string config = string.Empty;
	public string exchange = string.Empty;

	public static Server_Miririo sInstance;

	public static Server_Miririo Instance
	{
		get
		{
			if(sInstance==null)
			{
				sInstance=FindObjectOfType<Server_Miririo>();
			}
			return sInstance;
		}
	}

	void Update()
	{
		if(IsServerGoing && ServerProgress==0){
			// Set before the coroutine starts, so later frames do not start a second request while
			// this one is pending.
			ServerProgress = 1;
			StartCoroutine(LoadConfig());
		}
	}

	//Offline, or when the server can't be reached, the values saved last time stand
	IEnumerator LoadConfig()
	{
		if(!OffLineMode){
			WWW getData = new WWW(config);
			yield return getData;
			if(getData.error == null){
				JSONNode N = JSON.Parse(getData.text);
				foreach(string key in N.Keys){
					PlayerPrefs.SetString(key, N[key].Value);
				}
			}else{
				print("[Server]->" + getData.error);
			}
		}

		isSDKNeed = PlayerPrefs.GetString("isSDKNeed");
		SDKKey = PlayerPrefs.GetString("SDKKey");
		SDKValue = PlayerPrefs.GetString("SDKValue");
		isLogControl = PlayerPrefs.GetString("isLogControl");
		// Progress stays at 1 until the request ends; 100 means the four statics are filled, even
		// after an error or offline.
		ServerProgress = 100;
	}
}
