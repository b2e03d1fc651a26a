/*
 * Holds the game's audio sources as fields assigned in the inspector and plays one of them by
 * name. Two static methods keep a separate on/off audio preference in PlayerPrefs. Play only
 * starts the chosen source and never reads GetAudio, so a caller that wants to honour the
 * preference must check it first.
 */
using UnityEngine;

public class AudiosManage : MonoBehaviour {
	

	

	public AudioSource	Bg1;		//	第一个背景音乐
	public AudioSource	Bg2;		//	第二个
	public AudioSource	Bg3;		//	第三个
	public AudioSource	BtUI;		//	按钮点击音效
	public AudioSource	Game_Combo_Sound1;		//	连对音效1
	public AudioSource	Game_Combo_Sound2;
	public AudioSource	Game_Combo_Sound3;
	public AudioSource	Game_Combo_Sound4;
	public AudioSource	Game_Combo_Sound5;
	public AudioSource	Game_Combo_Sound6;
	public AudioSource	Game_Combo_Sound7;
	public AudioSource	Game_Combo_Sound8;
	public AudioSource	Game_Combo_Sound9;
	public AudioSource	Game_Combo_Sound10;
	public AudioSource	GameOver;				//	游戏结束音效
	public AudioSource	GameOver2;				//	游戏结束音效
	public AudioSource	HomeBg;					//	首页背景音乐
	public AudioSource	PageBg;					//	其他页面背景音乐
	public AudioSource	Error;					//	答错音效
	
	/// <summary>
	/// PlayerPrefs key that holds 1 when audio is on and 0 when it is off.
	/// </summary>
	private static string AUDIO_OPEN = "AUDIO_OPEN_OOP";
	
	public static void SetAudio(bool on )
	{
		if(on)
			PlayerPrefs.SetInt(AUDIO_OPEN , 1 );
		else
			PlayerPrefs.SetInt(AUDIO_OPEN , 0 );
	}
	
	/// <summary>
	/// Returns true when the stored value is 1, and also when nothing has been stored yet, because
	/// the read falls back to 1; any other stored number gives false.
	/// </summary>
	public static bool GetAudio()
	{
		return PlayerPrefs.GetInt(AUDIO_OPEN , 1) == 1 ? true : false ;
	}
	
	
	public void Play(string str)
	{
		// The match is exact and case-sensitive against the field names. A string that matches
		// nothing falls through and does nothing. A match whose field was left unassigned fails
		// when Play is called on it.
		switch(str)
		{
		case "Bg1":
			Bg1.Play();
			break;
		case "Bg2":
			Bg2.Play();
			break;
		case "Bg3":
			Bg3.Play();
			break;
		case "BtUI":
			BtUI.Play();
			break;
		case "Game_Combo_Sound1":
			Game_Combo_Sound1.Play();
			break;
		case "Game_Combo_Sound2":
			Game_Combo_Sound2.Play();
			break;
		case "Game_Combo_Sound3":
			Game_Combo_Sound3.Play();
			break;
		case "Game_Combo_Sound4":
			Game_Combo_Sound4.Play();
			break;
		case "Game_Combo_Sound5":
			Game_Combo_Sound5.Play();
			break;
		case "Game_Combo_Sound6":
			Game_Combo_Sound6.Play();
			break;
		case "Game_Combo_Sound7":
			Game_Combo_Sound7.Play();
			break;
		case "Game_Combo_Sound8":
			Game_Combo_Sound8.Play();
			break;
		case "Game_Combo_Sound9":
			Game_Combo_Sound9.Play();
			break;
		case "Game_Combo_Sound10":
			Game_Combo_Sound10.Play();
			break;
		case "GameOver":
			GameOver.Play();
			break;
		case "GameOver2":
			GameOver2.Play();
			break;
		case "HomeBg":
			HomeBg.Play();
			break;
		case "PageBg":
			PageBg.Play();
			break;
		case "Error":
			Error.Play();
			break;
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
