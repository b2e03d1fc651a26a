/*
 * Exit confirmation panel: the first button quits the application, while the second button or the
 * Android Escape or Home key hides the panel.
 */
using UnityEngine;

public class ExitPanel : MonoBehaviour {
	
	public GameObject obj_bt1;
	public GameObject obj_bt2;
	
	// Use this for initialization
	void Start () {
		
		// Both buttons share one handler, which tells them apart by comparing the source against
		// each button's tk2dButton.
		obj_bt1.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
		obj_bt2.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyDown(KeyCode.Escape)|| Input.GetKeyDown(KeyCode.Home))
			{
				this.gameObject.SetActive(false);
			}
		}
	}
	
	private void OnButtonUpEvent(tk2dButton source)
	{
		if(obj_bt1.GetComponent<tk2dButton>().Equals(source))
		{
			Application.Quit();
		}else if(obj_bt2.GetComponent<tk2dButton>().Equals(source))
		{
			this.gameObject.SetActive(false);
		}
	}
}
