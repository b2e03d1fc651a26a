/*
 * Runs the home screen. On Android, Start asks the activity to show its banner and pop-up. It then
 * starts endlessly looping ping-pong tweens on the decorative objects, wires every button to one
 * handler and starts the home music. The handler plays a click and then loads a scene, sends a
 * share message to Android or toggles sound. The sound flag lives in AudiosManage, and the toggle
 * adds or removes this object's AudioListener and shows obj_IconError while sound is off.
 */
using UnityEngine;
using System;

public class HomePageMain : MonoBehaviour {
	public GameObject obj_ExitPanel; //panel_退出应用
	public GameObject obj_AudiosManage;
	public GameObject obj_Title;
	public GameObject obj_CircleTheCloud;
	public GameObject obj_Rainbow;
	public GameObject obj_BtStart; //开始游戏
	public GameObject obj_BtRankingList; //排行榜
	public GameObject obj_BtShare; //分享
	public GameObject obj_BtSound;//声音
	public GameObject obj_IconError;
	public GameObject obj_BtHelp;//帮助
	public GameObject obj_Digital_1;
	public GameObject obj_Digital_2;
	public GameObject obj_Digital_3;
	public GameObject obj_HomeHouse;
	public GameObject obj_HomeTree;
	
	// Use this for initialization
	void Start () {
		// These Java calls go through the Android UnityPlayer activity, so they are made only on
		// that platform.
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call ("showBanner");
			jo.Call ("showPop");
		}

		// Each tween moves, scales or rotates its object by the given amount and back with
		// pingPong, each on its own period, so the decorations keep moving without staying in
		// step.
		iTween.MoveBy(obj_Title,iTween.Hash("y",50,"LoopType", iTween.LoopType.pingPong,"EaseType" ,"easeInOutQuad","time",1.8));
		iTween.MoveBy(obj_CircleTheCloud,iTween.Hash("x",38,"LoopType", iTween.LoopType.pingPong,"EaseType" ,"easeInOutQuad","time",2.8));
		iTween.ScaleBy(obj_Rainbow,iTween.Hash("x",1.1f,"y",1.1f,"LoopType", iTween.LoopType.pingPong,"EaseType" ,"easeInOutQuad","time",2.3));
		iTween.RotateBy(obj_Digital_1,iTween.Hash("z",0.05,"LoopType", iTween.LoopType.pingPong,"EaseType" ,"easeInOutQuad","time",2.1));
		iTween.RotateBy(obj_Digital_2,iTween.Hash("z",0.07,"LoopType", iTween.LoopType.pingPong,"EaseType" ,"easeInOutQuad","time",2.5));
		iTween.RotateBy(obj_Digital_3,iTween.Hash("z",0.03,"LoopType", iTween.LoopType.pingPong,"EaseType" ,"easeInOutQuad","time",2.3));
		iTween.RotateBy(obj_HomeTree,iTween.Hash("z",0.02,"LoopType", iTween.LoopType.pingPong,"EaseType" ,"easeInOutQuad","time",2.3));
		iTween.ScaleBy(obj_HomeHouse,iTween.Hash("y",0.8f,"LoopType", iTween.LoopType.pingPong,"EaseType" ,"easeInOutQuad","time",2.3));

		obj_BtStart.GetComponent<tk2dButton> ().ButtonUpEvent += OnButtonUpEvent;
		obj_BtRankingList.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
		obj_BtShare.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
		obj_BtSound.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
		obj_BtHelp.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
		obj_AudiosManage.GetComponent<AudiosManage> ().Play ("HomeBg");
		// The muted flag carries over between scenes through AudiosManage, so at start the icon
		// and listener are set to match it.
		if (!AudiosManage.GetAudio ()) {
			obj_IconError.SetActive(true);
			Destroy(GetComponent("AudioListener"));
		}
	}
	
	void OnButtonUpEvent(tk2dButton source){ //按钮动画
		obj_AudiosManage.GetComponent<AudiosManage> ().Play ("BtUI");
		if (obj_BtStart.GetComponent<tk2dButton> ().Equals (source)) {
			Application.LoadLevelAsync("SelectSchema");
		} else if (obj_BtRankingList.GetComponent<tk2dButton> ().Equals (source)) {
			Application.LoadLevelAsync("RankingList");
		} else if(obj_BtShare.GetComponent<tk2dButton>().Equals(source)){
			// The share text here is fixed, whereas the game-over screen appends the player's
			// score.
			byte[] bytes = System.Text.Encoding.ASCII.GetBytes ("HomePageMain,11");
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call ("shareMsg", bytes);
		}else if(obj_BtSound.GetComponent<tk2dButton>().Equals(source)){
			// When sound is on, this removes the listener and shows the muted icon; otherwise it
			// adds a listener back and hides the icon. Storing the flag makes the Start method of
			// each other scene remove its own listener as well.
			if (AudiosManage.GetAudio ()) {
				Destroy(GetComponent("AudioListener"));
				obj_IconError.SetActive(true);
				AudiosManage.SetAudio(false);
			} else {
				gameObject.AddComponent<AudioListener>();
				obj_IconError.SetActive(false);
				AudiosManage.SetAudio(true);
			}
		} else if (obj_BtHelp.GetComponent<tk2dButton> ().Equals (source)) {
			Application.LoadLevelAsync("Help");
		}
	}
	
	void Update(){
		if (Application.platform == RuntimePlatform.Android) {
			//Android_返回按键
			if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Home)) {
				// Here Back or Home goes to the activity's btBack instead of showing obj_ExitPanel
				// as the other screens do.
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call ("btBack");
			}
		}
	}
}
