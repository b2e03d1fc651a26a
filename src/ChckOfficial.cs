/*
 * On Start, reads the first signing signature of a fixed Android package through the
 * PackageManager and turns each byte into decimal text. It quits the application when that text
 * differs from a string embedded in Start. GetSignature makes its Java calls through Unity's
 * AndroidJavaClass bridge, so this check depends on running on Android.
 */
using UnityEngine;
using System;

public class ChckOfficial : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		string srt = "4813011484812925416032122482214231139481369421347213424713115504814491248106385431938410011548322313495248494953495753525349902415504857514950505449575352534990481449124810638543193841001154812915948136942134721342471311150312914104812913721291290145130100133169232172162226117138220132303112222923238128419214622123916159962125081184296620718320230187112128135221149841891362091599115111166102411241232291891571341102868154109822371511524911234242187189159234136179189221191204819253170211867247212121157294141549739141125542028216019236015016229910116366189215207170697018065115252310148136942134721342471311550312912909112242241193331460239181279925428156109158159771212523823890117646728424513613815021296244665618424521018825253162292361292352312320622191281041022241212323819217158129139255147197200558183887711732162102181911023618975245222946614032137113324615048579404422310121621722186920275751831397216732211013218516325416087107159";
		
		// Each byte is appended as an unsigned decimal with no separator, so the bytes {12, 255}
		// become "12255".
		byte[] sign = GetSignature();
		
		string ssss = string.Empty;
		
		for(int i = 0 ; i < sign.Length; i ++)
		{
			ssss += string.Empty + sign[i];
		}
		
		// Any difference ends the app, including a different length.
		if(!srt.Equals(ssss))
		{
			Application.Quit();
		}
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	byte[] GetSignature()
	{
		byte[] signature = null;
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); 
		AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager"); 
		int PackageManager_GET_SIGNATURES = pm.GetStatic<int>("GET_SIGNATURES");
		// Passes the GET_SIGNATURES flag, read from the Java side, so that the returned package
		// info contains its signatures.
		AndroidJavaObject packageInfo = pm.Call<AndroidJavaObject>("getPackageInfo","com.EvvoNia.Digital",PackageManager_GET_SIGNATURES);
		
		AndroidJavaObject[] signatures = packageInfo.Get<AndroidJavaObject[]>("signatures"); 
		// Only the first signature is used. The method returns null when the array is missing or
		// empty.
		signature = signatures != null && signatures.Length > 0 ? signatures[0].Call<byte[]>("toByteArray") : null;
		
		return signature;
	}
}
