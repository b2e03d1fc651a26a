/*
 * Pages through four help images by sliding obj_Help horizontally to x = -720 × index, with index
 * wrapping within 0–3 in both directions. Swipes and the Last/Next buttons both change the page.
 * isMoving blocks swipes while a slide is running, and DoneMove clears it when the tween finishes.
 * OK returns to the home page, and on Android Back or Home opens the exit panel.
 */
using UnityEngine;

public class HelpMain : MonoBehaviour {
	public GameObject obj_ExitPanel; //panel_退出应用
	public GameObject obj_AudiosManage;
	
	/// <summary>
	/// Current page, 0 to 3; page n sits at x = -720 × n, so page 2 sits at -1440.
	/// </summary>
	int index;
	public GameObject obj_Help; //图片
	public GameObject obj_BtLast;
	public GameObject obj_BtNext;
	public GameObject obj_BtOK;
	
	bool isMoving;//正在移动
	// Use this for initialization
	void Start () {
		obj_BtLast.GetComponent<tk2dButton> ().ButtonUpEvent += OnButtonUpEvent;
		obj_BtNext.GetComponent<tk2dButton> ().ButtonUpEvent += OnButtonUpEvent;
		obj_BtOK.GetComponent<tk2dButton> ().ButtonUpEvent += OnButtonUpEvent;

		obj_AudiosManage.GetComponent<AudiosManage> ().Play ("PageBg");

		if (!AudiosManage.GetAudio ()) {
			Destroy(GetComponent("AudioListener"));
		}
	}

	//手指滑动切换
	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps the static gesture event from
		// calling this object while it is disabled or destroyed.
		FingerGestures.OnFingerSwipe += OnFingerSwipe;
	}

	void OnDisable()
	{
		FingerGestures.OnFingerSwipe -= OnFingerSwipe;
	}
	
	void OnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity){
		if (isMoving) {
			return;		
		}
		switch (direction){
		case FingerGestures.SwipeDirection.Right:
			// Adding 3 mod 4 steps back one page with wraparound: 0 gives 3 and 2 gives 1.
			index = (index+3)%4;
			// oncomplete calls DoneMove on this object when the slide ends, which lets swipes
			// through again.
			iTween.MoveTo(obj_Help, iTween.Hash("x",-720f*index,"LoopType", iTween.LoopType.none,"EaseType" ,"easeInOutQuad","time",0.8f,"oncomplete", "DoneMove","oncompletetarget",gameObject));
			isMoving = true;
			break;
		case FingerGestures.SwipeDirection.Left:
			index = (index+1)%4;
			iTween.MoveTo(obj_Help, iTween.Hash("x",-720f*index,"LoopType", iTween.LoopType.none,"EaseType" ,"easeInOutQuad","time",0.8f,"oncomplete", "DoneMove","oncompletetarget",gameObject));
			isMoving = true;
			break;
		}
	}
	
	void OnButtonUpEvent(tk2dButton source){ //按钮动画
		obj_AudiosManage.GetComponent<AudiosManage> ().Play ("BtUI");
		// Unlike swipes, button presses are not gated by isMoving.
		if (obj_BtLast.GetComponent<tk2dButton> ().Equals (source)) {
			index = (index+3)%4;
			iTween.MoveTo(obj_Help, iTween.Hash("x",-720f*index,"LoopType", iTween.LoopType.none,"EaseType" ,"easeInOutQuad","time",0.8f,"oncomplete", "DoneMove","oncompletetarget",gameObject));
			isMoving = true;
		} else if (obj_BtNext.GetComponent<tk2dButton> ().Equals (source)) {
			index = (index+1)%4;
			iTween.MoveTo(obj_Help, iTween.Hash("x",-720f*index,"LoopType", iTween.LoopType.none,"EaseType" ,"easeInOutQuad","time",0.8f,"oncomplete", "DoneMove","oncompletetarget",gameObject));
			isMoving = true;
		} else if (obj_BtOK.GetComponent<tk2dButton> ().Equals (source)) {
			Application.LoadLevelAsync("HomePage");
		}
	}
	
	void DoneMove(){
		isMoving = false;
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
	}
}
