/*
 * Runs a selection screen that restores the stored choice among three options (2, 3, 4), lets the
 * player change it, and loads the Game scene with a second stored value set by one of two start
 * buttons. All buttons report to one shared handler, which tells them apart by comparing the
 * source with each object's tk2dButton. The chosen option's sprite is made opaque while the other
 * two drop to alpha 0.003. LevelChangeModel holds both values across scenes.
 */
using UnityEngine;

public class SelectSchemaMain : MonoBehaviour {

	public GameObject obj_ExitPanel;
	public GameObject obj_AudiosManage;
	public GameObject obj_BtBack;
	public GameObject obj_SelectSchema_2;
	public GameObject obj_SelectSchema_3;
	public GameObject obj_SelectSchema_4;
	public GameObject obj_BtArcadeSchema;
	public GameObject obj_BtZanSchema;
	

	void Start () {

		obj_BtBack.GetComponent<tk2dButton>().ButtonUpEvent 			+= OnButtonUpEvent;
		obj_SelectSchema_2.GetComponent<tk2dButton>().ButtonUpEvent 	+= OnButtonUpEvent;
		obj_SelectSchema_3.GetComponent<tk2dButton>().ButtonUpEvent 	+= OnButtonUpEvent;
		obj_SelectSchema_4.GetComponent<tk2dButton>().ButtonUpEvent 	+= OnButtonUpEvent;
		obj_BtArcadeSchema.GetComponent<tk2dButton>().ButtonUpEvent	    += OnButtonUpEvent;
		obj_BtZanSchema.GetComponent<tk2dButton>().ButtonUpEvent		+= OnButtonUpEvent;

		// Only 2, 3 or 4 change the sprites; any other stored value leaves the three options with
		// the colors set in the scene.
		int modeNum	 = LevelChangeModel.GetModel1();
		switch (modeNum){
		case 2:
			obj_SelectSchema_2.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,1.0f);
			obj_SelectSchema_3.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.003f);
			obj_SelectSchema_4.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.003f);
			break;
			
		case 3:
			obj_SelectSchema_2.GetComponent<tk2dSprite>().color  = new Color(1f,1f,1f,0.003f);
			obj_SelectSchema_3.GetComponent<tk2dSprite>().color  = new Color(1f,1f,1f,1.0f);
			obj_SelectSchema_4.GetComponent<tk2dSprite>().color  = new Color(1f,1f,1f,0.003f);
			break;

		case 4:
			obj_SelectSchema_2.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.003f);
			obj_SelectSchema_3.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.003f);
			obj_SelectSchema_4.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,1.0f);
			break;
		}

		obj_AudiosManage.GetComponent<AudiosManage>().Play("PageBg");

		// When GetAudio returns false, the AudioListener component on this object is destroyed
		// after the background track has been started.
		if(!AudiosManage.GetAudio()){
			Destroy(this.GetComponent("AudioListener"));
		}
	}

	void OnButtonUpEvent (tk2dButton source)
	{
		// The click sound plays for every button before the source is matched.
		obj_AudiosManage.GetComponent<AudiosManage>().Play("BtUI");
		
		if(obj_BtBack.GetComponent<tk2dButton>().Equals(source)){
			Application.LoadLevelAsync("HomePage");
		}else if(obj_SelectSchema_2.GetComponent<tk2dButton>().Equals(source)){
			obj_SelectSchema_2.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,1.0f);
			obj_SelectSchema_3.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.003f);
			obj_SelectSchema_4.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.003f);
			LevelChangeModel.SetModel1(2);

		}else if(obj_SelectSchema_3.GetComponent<tk2dButton>().Equals(source)){
			obj_SelectSchema_2.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.003f);
			obj_SelectSchema_3.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,1.0f);
			obj_SelectSchema_4.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.003f);
			LevelChangeModel.SetModel1(3);
			
		}else if(obj_SelectSchema_4.GetComponent<tk2dButton>().Equals(source)){
			obj_SelectSchema_2.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.003f);
			obj_SelectSchema_3.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.003f);
			obj_SelectSchema_4.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,1.0f);
			LevelChangeModel.SetModel1(4);
			
		}else if(obj_BtArcadeSchema.GetComponent<tk2dButton>().Equals(source)){
			// The second stored value is written before the scene load starts, 1 for this button
			// and 2 for the other.
			LevelChangeModel.SetModel2(1);
			Application.LoadLevelAsync("Game");

		}else if(obj_BtZanSchema.GetComponent<tk2dButton>().Equals(source)){
			LevelChangeModel.SetModel2(2);
			Application.LoadLevelAsync("Game");
		}

	}

	void Update () {
		if(Application.platform == RuntimePlatform.Android){
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home)) {
				// The panel is only shown here, never hidden, so repeated key presses have no
				// further effect.
				if(!obj_ExitPanel.activeInHierarchy){
					obj_ExitPanel.SetActive(true);
				}
			}
		}
	}
}
