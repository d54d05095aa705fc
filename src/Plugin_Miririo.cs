using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SimpleJSON;
using System.Text;
using Umeng;
using TypoStory.AdaptCanvasPixelSize;

public class Plugin_Miririo : MonoBehaviour {
	
	public static AndroidJavaObject _plugin;

	public static string channel = "0";
	public static string spread = "0";
	public static string startstate = "0";
	public static string ad = "0";

	public static string show_cp_value = string.Empty;
	public static string show_tt_value = string.Empty;
	public static string show_wt_value = string.Empty;
	public static string show_ts_value = string.Empty;

	enum TypeOfCode{
		coin,
		tools,
		dimand,
	};
	
	public static string PidKey = string.Empty;
	
	public static string strProductId = string.Empty;

	public static string ydpid = string.Empty;
	public static string WorkingPid = string.Empty;
	public static string ltpid = string.Empty;
	public static string dxpid = string.Empty;
	public static string channelpid = string.Empty;

	public static string desc = string.Empty;
	public static string price = string.Empty;
	public static float pricefloat = 0;
	
	public static int testint = 0;
	
	public static Plugin_Miririo pInstance;

	public static ArrayList Ktplaylist = new ArrayList ();


	public static string TotalLeader="暂无数据，请连接网络";
	public static string CoinLeader="暂无数据，请连接网络";
	public static string ScoreLeader="暂无数据，请连接网络";
	public static string AcivLeader="暂未开放,即将到来";

	public static int totalstars=0;
	public static int totaltires=0;
	public static int totalpoints=0;

	public static bool KtLogin=false;

	public static int am=1;

	public static string savemytotalinfo="   暂无数据";
	public static string savemycoininfo="   暂无数据";
	public static string savemyscoreinfo="   暂无数据";
	public static string savemyachiinfo="   暂无数据";

	public static int costRMB=0;
	public static bool isAddChar=true;

	public static bool isSigned=false;
	public static bool MD5March = false;
	public static bool isFirstSetting = true;

	public static bool OnceSuccessful = false;
	public static bool OnceFailed = false;
	public static bool OneExchange = false;

	public static string SaveAppMD5=string.Empty;
	public static string SimKey=string.Empty;

	public static string pidcount = string.Empty;

	public static string userid = string.Empty;
	
	public static bool isadneed = true;
	public static string ADPostion = string.Empty;
	public static string ADType = string.Empty;

	public static int curentevent=-1;
	
	void Awake () {
		GetAndroidInstance();
		AndroidFunction();
		ServerStart ();
	}
	
	
	public static bool isGftBuy = false;
	public static bool iswechatlogin = false;
	public static bool isQQlogin = false;
	public static bool isdiffwechatlogin = false;
	public static bool isdiffQQlogin = false;


	public static Plugin_Miririo Instance
	{
		get
		{
			if(pInstance==null) 
			{
				pInstance=FindObjectOfType<Plugin_Miririo>();
				
			}
			return pInstance;
		}
	}	


	
	void Update()
	{
		if(Server_Miririo.ServerProgress==100 && isFirstSetting){
			isFirstSetting = false;
			GameInit ();
		}
		
		if(SplashScreenManager.isspalshfinished && Server_Miririo.ServerProgress==100)
		{
			print(Server_Miririo.isSDKNeed + " " + Server_Miririo.SDKKey + " " + Server_Miririo.SDKValue);
			if(am==1){
				am=am+1;
				show_insert();
				Invoke("show_insert",15);
			}
			SplashScreenManager.isspalshfinished=false;
			InitCarriers(Server_Miririo.isSDKNeed,Server_Miririo.SDKKey,Server_Miririo.SDKValue);
			InitChannel(PlayerPrefs.GetString("isSDKNeed"),PlayerPrefs.GetString("SDKKey"),PlayerPrefs.GetString("SDKValue"));

		}		

		if(PlayerPrefs.GetString(Server_Miririo.Instance.CurrentChannel+"ADPlatform") != string.Empty && isadneed && Server_Miririo.ServerProgress == 100){
			isadneed = false;
			InitAd(PlayerPrefs.GetString(Server_Miririo.Instance.CurrentChannel+"ADPlatform"));
		}

		if(Input.GetKeyDown (KeyCode.F1) && Server_Miririo.Instance.LogShow){
			PlayerPrefs.DeleteAll();
			PrintLocal("PlayerPrefs.DeleteAll()");
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			Exit (true);
		}

		WaitShow ();
	
	}
	public void WaitShow(){
		if(Input.GetMouseButtonDown(0)){
			Debug.Log("tap");
			CancelInvoke();
			Invoke("show_insert",15);
		}
	}
	


	public void GetAndroidInstance () {
		using (AndroidJavaClass  jc = new AndroidJavaClass ("com.dalbetra.unitygame.MainActivity")){
			_plugin = jc.CallStatic<AndroidJavaObject>("getInstance");
		}
	}

	public void AndroidFunction () {
		_plugin.Call("FunctionS", "SetSignedKey");
		_plugin.Call("FunctionK", "SetKey");
		_plugin.Call("FunctionC", "GetAppKind");

	}
	private void SetSignedKey(string key){
		SaveAppMD5 = key;
	}

	private void SetKey(string carrierskey){
		SimKey = carrierskey;
	}

	private void GetAppKind(string channel_get){
		Server_Miririo.Instance.CurrentChannel = channel_get;
		StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", channel_get);
	}

	public void ServerStart(){
		Server_Miririo.IsServerGoing=true;
	}


	public void Exit(bool isChannelPid){
		if(PlayerPrefs.GetString ("IsSDKChannel") != "1") {
			isChannelPid = false;
		}else{
			isChannelPid = true;
		}

		_plugin.Call("ExitGame"); 
		
	}

	public static void InitCarriers(string channellock,string channelkey,string channelvalue){

		Instance.PrintLocal ("InitCarriers_plugin ->channellock=" + channellock + " channelkey=" + channelkey +" channelvalue=" + channelvalue);
		_plugin.Call("InitCarriers",channelkey,channelvalue); 
	}

	public static void InitChannel(string channellock,string channelkey,string channelvalue){
		if(channellock == "true" || channellock == "1" || Server_Miririo.Instance.OffLineMode){
			if(Server_Miririo.Instance.CurrentChannel != "wxgame"){
				Instance.PrintLocal ("InitChannel_plugin ->channellock=" + channellock + " channelkey=" + channelkey +" channelvalue=" + channelvalue);
				_plugin.Call("InitChannel",channelkey,channelvalue); 
			}
		}
	}

	public static void InitAd(string platform){
		Instance.PrintLocal ("InitAd=" + platform);
		_plugin.Call("InitAd",platform); 
	}

	public bool isCarrierNeed(string channelname){
		switch(channelname){
		case "xm":
			return false;
		default:
			return true;
		}
	}

	public void PrintLocal(string msg){
		if(Server_Miririo.Instance.LogShow || Server_Miririo.isLogControl=="1"){
			print(msg);
		}
	}
	
	public void Buy(string SavePid,bool isChannelPid){
		if(Server_Miririo.Instance.OffLineMode){
			isChannelPid = true;
			PlayerPrefs.SetString("SDKPay","0,1");
		}

		WorkingPid=SavePid;
		
		switch (SavePid)
		{
		case "BUTTON_Buy":
			ydpid = "011";
			ltpid = "012";
			dxpid = "TOOL12";
			desc = "解锁剩余故事";
			pricefloat = 12f;
			pidcount="PID1";
		break;
		default:
			break;
		}
		
		switch (SimKey)
		{	
		case "1":
			strProductId=ydpid;
		break;
		case "2":
			strProductId=ltpid;
		break;
		case "3":
			strProductId=dxpid;
		break;
		default:
			strProductId=ydpid;
		break;
		}
		PrintLocal(PlayerPrefs.GetString("isSDKNeed"));
		if(PlayerPrefs.GetString("isSDKNeed") == "1" && !Server_Miririo.Instance.OffLineMode){
			strProductId =strProductId + "," + PlayerPrefs.GetString(pidcount + "paycode");
			pricefloat = System.Convert.ToSingle(PlayerPrefs.GetString(pidcount + "pricefloat"));
			desc = PlayerPrefs.GetString(pidcount + "des");
		}
		if(Server_Miririo.Instance.OffLineMode){
			strProductId =strProductId + "," + PlayerPrefs.GetString(pidcount + "paycode");
		}
		strProductId =strProductId+","+PlayerPrefs.GetString("SDKPay");
		
		_plugin.Call("purchaseProduct",strProductId,desc,pricefloat,isChannelPid); 
	}


	void BuySuccess(string none){

		PlayerPrefs.SetInt("PaiedUser",1);
		PrintLocal("[BuySuccess]->"+WorkingPid);
		switch (WorkingPid)
		{	

		case "BUTTON_Buy":
			DebugCanvas.resultstring="成功购买剩余故事";
			OnceSuccessful=true;
			TypoStory.AdaptCanvasPixelSize.ACPS.Buy();
		break;
		}
	}

	void BuyFail(string none){
		switch (WorkingPid)
		{	
		case "BUTTON_Buy":
			DebugCanvas.resultstring="失败购买剩余故事";
			break;
		}
	}

	void Gift(string code){

	}

	public static void Exchange(){
		_plugin.Call("Exchange"); 
	}

	public void ExchangeString(string code){
		StartCoroutine(LoadExchange(code));
	}

	IEnumerator LoadExchange(string code)
	{
		Server_Miririo.reward_type = "-1";
		string url = Server_Miririo.Instance.exchange;
		WWWForm form = new WWWForm(); 
		form.AddField( "appid",PlayerPrefs.GetString("GameAccessNameBuff"));	
		form.AddField( "accesstoken", "YOUR_ACCESS_TOKEN");
		form.AddField( "code", code);
		WWW getData = new WWW(url, form);
		yield return getData;
		if(getData.error != null)
		{
			OnceFailed=true;
		}else
		{
			JSONNode N =JSON.Parse(getData.text);
			string errorcodeString = N["errorcode"].Value;
			
			if(errorcodeString=="0"){
				Server_Miririo.reward_type=N["reward_type"].Value;
				Server_Miririo.reward_num=N["reward_num"].Value;
				PrintLocal("Server_Miririo.reward_type="+Server_Miririo.reward_type+" Server_Miririo.reward_num=" + Server_Miririo.reward_num);
			}else{
				yield return null;
			}
			
			
		}
		
		if(int.Parse(Server_Miririo.reward_type) == (int)TypeOfCode.coin){
			print("TypeOfCode.coin=" + (int)TypeOfCode.coin + " Server_Miririo.reward_type =" + Server_Miririo.reward_type);
			OneExchange=true;
			yield break;
		}else{
			OnceFailed=true;
		}
		
	}

	public static void Message(string unitynews){
		_plugin.Call("Message",unitynews); 
	}

	public void GameInit(){
		if(PlayerPrefs.GetString("SecurityBuff") == SaveAppMD5){
			MD5March = true;
		}
		
		if(PlayerPrefs.GetString("Md5SwtichBuff")!="1" || PlayerPrefs.GetString(Server_Miririo.Instance.CurrentChannel+"Md5Swtich")!="1"){
			MD5March = false;
		}
		PrintLocal("[Security]->" + MD5March);
	}

	public void ShowAd(int eventcode){
	}
	
	public void show_insert(){
		_plugin.Call("show_insert"); 
	}

	public void show_banner(){
		_plugin.Call("show_banner"); 
	}

	public void show_push(){
		_plugin.Call("show_push"); 
	}

	public void show_out(){
		_plugin.Call("show_out"); 
	}

	public void show_video(){
		_plugin.Call("show_video"); 
	}
	
	public string RewardAd(int eventcode){
		

		return "0";
	}
	
	public void Reshow_insert(string url){
		Announcement.Instance.ReShow(url);
		Event("AD",ADPostion + "_Reshow_insert");
	}

	public void UploadClick(){
		Event("AD",ADPostion + "_UploadClick");
		_plugin.Call("uploadclick"); 
	}

	public void ShowFailed(){
		print ("ShowFailed->false");
		Event("AD",ADPostion + "_ShowFailed_" + ADType);
		if(curentevent==3){
			Message("今天没有广告了，请明天再试");
		}
	}

	public void InstallAPPFinished(){
		print ("InstallAPPFinished=" + RewardAd(3));
		Message("安装成功，奖励" + RewardAd(3) + "金币");
		Event("AD",ADPostion + "_InstallAPPFinished_" + ADType);
		OneExchange=true;
		Server_Miririo.reward_num=RewardAd(3);
		
	}

	public void OpenAPPFinished(){
		Event("AD",ADPostion + "_OpenAPPFinished_" + ADType);
	}	

	public void SharePNG(string imagePath,bool istimeline){
		_plugin.Call("SharePicture",imagePath,istimeline); 
	}
	
	
	public void ShareResult(string result){
		switch (result)
		{	
		default:
			break;
		}
	}
	
	public void SwtichUser(){
		PrintLocal ("[UNITY_EDITOR]->SwtichUser()");
		_plugin.Call("swtichuser"); 

	}

	public void TencentLogin(int kind){
		_plugin.Call("TencentLogin",kind); 
	}

	public void TencentLoginOut(){
		Server_Miririo.ServerProgress = 0;
		DebugCanvas.tencentbuttonlock = true;
		isQQlogin=false;
		iswechatlogin=false;
		_plugin.Call("TencentLoginOut");
	}
	
	public void TencentResult(string result){
		DebugCanvas.isbuttonpress = false;
		DebugCanvas.tencentbuttonlock = true;
		DebugCanvas.isshowdiff = false;
		switch (result)
		{	
		case "0":
			print ("TencentResult->Failed");
			Message("授权失败");
			break;
		case "1":
			print ("TencentResult->QQ Login Successful");	
			isQQlogin=true;
			iswechatlogin=false;
			break;
		case "2":
			print ("TencentResult->WeChat Login Successful");
			isQQlogin=false;
			iswechatlogin=true;
			break;
		case "3":
			print ("TencentResult->LoginOut Successful");
			break;
		case "4":
			print ("TencentResult->LoginOut Successful");
			break;
		case "5":
			print ("TencentResult->QQ->Login Wechat");
			isdiffwechatlogin=true;
			isdiffQQlogin=false;
			Instance.showDiffLogin();
			Application.LoadLevelAsync("SplashScreen");
			Server_Miririo.ServerProgress  = 0;
			break;
		case "6":
			print ("TencentResult->Wechat->Login QQ");
			isdiffwechatlogin=false;
			isdiffQQlogin=true;
			Instance.showDiffLogin();
			Application.LoadLevelAsync("SplashScreen");
			Server_Miririo.ServerProgress  = 0;
			break;
		case "7":
			print ("TencentResult->Diff login");
			isdiffwechatlogin=false;
			isdiffQQlogin=false;
			break;
		default:
			break;
		}

	}
	
	public void TencentAcount(string id){
		print ("Plugin_Miririo.isQQlogin=" + isQQlogin+ " Plugin_Miririo.iswechatlogin=" + iswechatlogin);
		print ("Plugin_Miririo.isdiffQQlogin=" + isdiffQQlogin+ " Plugin_Miririo.isdiffwechatlogin=" + isdiffwechatlogin);
		print ("id=" + id);
		userid = id;
	}

	public void showDiffLogin(){
		_plugin.Call("showDiffLogin"); 
	}

	public void showMessageDialog(){
		_plugin.Call("showMessageDialog");
	}

	public void Isbuttonpress(string s){
		DebugCanvas.isbuttonpress = false;
	}

	public void PayNeedLogin(){
		TencentLoginOut ();
		Application.LoadLevelAsync ("SplashScreen");
	}

	
	//Umeng start
	public static void StartWithAppKeyAndChannelId(string id,string channel){
		#if UNITY_ANDROID && !UNITY_EDITOR


		Analytics.StartWithAppKeyAndChannelId(id,channel);
		#endif
	}

	public static void Event(string eventId,string label,string price){
		#if UNITY_ANDROID && !UNITY_EDITOR
		Dictionary<string, string> Price = new Dictionary<string, string>();
		Price[label] = price;
		Analytics.Event(eventId,Price);
		#endif
	}
	
	public static void Event(string eventId,string label){
		#if UNITY_ANDROID && !UNITY_EDITOR
		Analytics.Event(eventId,label);
		#endif
	}



	public static void StartLevel(string level){
		#if UNITY_ANDROID && !UNITY_EDITOR
		GA.StartLevel(level);
		#endif
	}
	
	public static void FinishLevel(string level){
		#if UNITY_ANDROID && !UNITY_EDITOR
		GA.FinishLevel(level);
		#endif
	}
	
	public static void FailLevel(string level){
		#if UNITY_ANDROID && !UNITY_EDITOR
		GA.FailLevel(level);
		#endif
	}

	public static void Event(string eventId){
		#if UNITY_ANDROID && !UNITY_EDITOR
		Analytics.Event(eventId);
		#endif
	}

	//Umeng end

}
