/*
 * Shows the results at the end of a round. Start reads the round's counts from LevelChangeGameOver
 * and stores them through GameOverData under a key built from the two LevelChangeModel values. It
 * takes the best score from the records for that key and slides the panel into place. Update then
 * runs a small state machine: MOVING fades the bottom sprite in, SHOW_DIGITAL reveals the buttons
 * and counts every number up from zero over about one second, and NONE leaves the screen idle.
 * Buttons load another scene or, for share, pass the score to the Android activity.
 */
using UnityEngine;
using System;
using System.Text;

public class GameOverMain : MonoBehaviour {
	public GameObject obj_ExitPanel; //panel_退出应用
	public GameObject obj_AudiosManage;
	public GameObject obj_Panel;
	public GameObject obj_GameOver;
	public GameObject obj_GameOverBottom;
	/// <summary>
	/// Alpha of the bottom sprite during MOVING; it rises by 0.8 per second and is clamped at 1, so
	/// a fade starting from 0 takes about 1.25 seconds.
	/// </summary>
	public float fBottomAlpha;
	
	public GameObject obj_DoubleHitText; //obj_DoubleHit|int_解题个数
	public GameObject obj_ErrorText; //obj_Error|int_错误
	public GameObject obj_RightText; //obj_Right|int_正确
	public GameObject obj_ScoreText; //obj_Score|int_得分

	/// <summary>
	/// Fraction from 0 to 1 that scales every displayed count during SHOW_DIGITAL; only once it
	/// reaches 1 do the exact values appear.
	/// </summary>
	public float fStartChangeTime;

	int iDoubleHit;
	int iError;
	int iRight;
	int iHighestScore;
	int iScore;

	public GameObject obj_BtBack; //bt_返回
	public GameObject obj_BtHome; //bt_主页
	public GameObject obj_BtResume; //bt_继续
	public GameObject obj_BtShare; //bt_分享

	private enum STATE{
		MOVING,NONE,SHOW_DIGITAL
	}
	private STATE state;

	void Start () {
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call ("showPop");
		}

		obj_BtBack.GetComponent<tk2dButton> ().ButtonUpEvent += OnButtonUpEvent;
		obj_BtHome.GetComponent<tk2dButton> ().ButtonUpEvent += OnButtonUpEvent;
		obj_BtResume.GetComponent<tk2dButton> ().ButtonUpEvent += OnButtonUpEvent;
		obj_BtShare.GetComponent<tk2dButton> ().ButtonUpEvent += OnButtonUpEvent;

		iDoubleHit = LevelChangeGameOver.GetDoubleHit ();
		iError = LevelChangeGameOver.GetWrong ();
		iRight = LevelChangeGameOver.GetRight ();
		iScore = LevelChangeGameOver.GetScore ();
		// The key is the two mode values joined by a hyphen, for example 2 and 1 give "2-1", which
		// is the same format RankingListMain uses when it reads records.
		GameOverData.Add (new GameOverData (iDoubleHit, iError, iRight, iScore), LevelChangeModel.GetModel1 () + "-" + LevelChangeModel.GetModel2 ());
		GameOverData[] gameData;
		gameData = GameOverData.Get (LevelChangeModel.GetModel1()+"-"+LevelChangeModel.GetModel2());

		// The first element returned for this key is taken as the highest score shown on screen.
		iHighestScore = gameData[0].GetiScore ();

		// The panel slides to y = 350 over 0.8 s while Update fades the bottom sprite, so both
		// start together.
		iTween.MoveTo (obj_Panel, iTween.Hash ("y", 350f, "LoopType", iTween.LoopType.none, "EaseType", "easeInOutQuad", "time", 0.8f));
		state = STATE.MOVING;

		// With sound switched off, the scene's AudioListener is removed, so the sounds played
		// afterwards are not heard.
		if (!AudiosManage.GetAudio ()) {
			Destroy(GetComponent("AudioListener"));
		}
		obj_AudiosManage.GetComponent<AudiosManage> ().Play ("GameOver");
	}

	//按钮动画
	void OnButtonUpEvent(tk2dButton source){
		obj_AudiosManage.GetComponent<AudiosManage> ().Play ("BtUI");
		if (obj_BtBack.GetComponent<tk2dButton>().Equals(source)) {
			Application.LoadLevelAsync("HomePage");
		} else if (obj_BtHome.GetComponent<tk2dButton> ().Equals (source)) {
			Application.LoadLevelAsync("HomePage");
		} else if (obj_BtResume.GetComponent<tk2dButton> ().Equals (source)) {
			Application.LoadLevelAsync("Game");
		} else if(obj_BtShare.GetComponent<tk2dButton>().Equals(source)){
			// The share text has the form "GameOverMain,<score>", for example "GameOverMain,120",
			// and is passed to the activity as ASCII bytes.
			byte[] bytes = System.Text.Encoding.ASCII.GetBytes ("GameOverMain,"+iScore.ToString ());
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call ("shareMsg", bytes);
		}
	}

	void Update(){

		if (Application.platform == RuntimePlatform.Android) {
			//Android_返回按键
			if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Home)) {
				if (!obj_ExitPanel.activeInHierarchy) {
					obj_ExitPanel.SetActive (true);
				}
			}
		}

		switch (state) {
		case STATE.NONE:
			break;
		case STATE.MOVING:
			fBottomAlpha += Time.deltaTime*0.8f;
			if (fBottomAlpha>1) {
				fBottomAlpha = 1;
				// The state changes here, but the code below still writes alpha 1 on this frame
				// before SHOW_DIGITAL runs on the next one.
				state = STATE.SHOW_DIGITAL;
				obj_AudiosManage.GetComponent<AudiosManage> ().Play ("GameOver2");
			}
			obj_GameOverBottom.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, fBottomAlpha);
			break;
		case STATE.SHOW_DIGITAL:
			obj_BtHome.SetActive(true);
			obj_BtResume.SetActive(true);
			obj_BtShare.SetActive(true);
			
			obj_DoubleHitText.SetActive(true);
			obj_ErrorText.SetActive(true);
			obj_RightText.SetActive(true);
			obj_ScoreText.SetActive(true);
			fStartChangeTime += Time.deltaTime;
			// Clamping before the texts are written makes the last frame show exact totals; for
			// example, a score of 57 shows 28 at 0.5 and 57 at 1.
			if (fStartChangeTime > 1) {
				fStartChangeTime = 1;
				state = STATE.NONE;
				obj_AudiosManage.GetComponent<AudiosManage> ().Play ("PageBg");
			}
			// The (int) cast truncates, so each count climbs in whole steps and a small value
			// stays at 0 until the fraction is large enough.
			obj_DoubleHitText.GetComponent<tk2dTextMesh> ().text = (int)(iDoubleHit*fStartChangeTime)+string.Empty;
			obj_ErrorText.GetComponent<tk2dTextMesh> ().text = (int)(iError*fStartChangeTime)+string.Empty;
			obj_RightText.GetComponent<tk2dTextMesh> ().text = (int)(iRight*fStartChangeTime)+string.Empty;
			obj_ScoreText.GetComponent<tk2dTextMesh> ().text = "最高分："+(int)(iHighestScore*fStartChangeTime)+"分    得分"+(int)(iScore*fStartChangeTime)+"分";
			break;
		}
	}
	
}
