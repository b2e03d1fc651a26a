/*
 * Shows saved results for one mode pair in ten text rows. model1 is 2, 3 or 4 and is chosen with
 * the three schema buttons; model2 is 1 or 2 and is chosen with the two model buttons. Together
 * they form the key "model1-model2" for GameOverData.Get, the format GameOverMain saves under.
 * Each selection button sets its field, restyles the buttons to mark the choice and calls
 * UpdateRankingList, which gives record i to the TextCell of row i.
 */
using UnityEngine;

public class RankingListMain : MonoBehaviour {
	public GameObject obj_ExitPanel; //panel_退出应用
	public GameObject obj_AudiosManage;

	public GameObject obj_BtBack;//按钮_返回
	public GameObject obj_BtSchema2;//按钮_方案2
	public GameObject obj_BtSchema3;//按钮_方案3
	public GameObject obj_BtSchema4;//按钮_方案4
	public GameObject obj_BtSchemaModel1;//按钮_方案1
	public GameObject obj_BtSchemaModel2;//按钮_方案2
	public GameObject obj_TextCell1;
	public GameObject obj_TextCell2;
	public GameObject obj_TextCell3;
	public GameObject obj_TextCell4;
	public GameObject obj_TextCell5;
	public GameObject obj_TextCell6;
	public GameObject obj_TextCell7;
	public GameObject obj_TextCell8;
	public GameObject obj_TextCell9;
	public GameObject obj_TextCell10;

	/// <summary>
	/// These defaults make the list shown at Start use the key "2-1".
	/// </summary>
	int model1=2;
	int model2=1;

	public void UpdateRankingList(){
		// Each call fetches the records again, so switching tabs shows the stored data for the new
		// key.
		GameOverData[] data = GameOverData.Get (model1 + "-" + model2);

		GameObject[] textCell = {
			obj_TextCell1,
			obj_TextCell2,
			obj_TextCell3,
			obj_TextCell4,
			obj_TextCell5,
			obj_TextCell6,
			obj_TextCell7,
			obj_TextCell8,
			obj_TextCell9,
			obj_TextCell10
		};

		// Exactly ten rows are filled with one record each, so Get must return at least ten
		// entries for this key.
		for (int i=0; i<10; i++) {
			textCell[i].GetComponent<TextCell>().SetGameData(data[i]);
		}

	}

	// Use this for initialization
	void Start () {
		obj_BtBack.GetComponent<tk2dButton> ().ButtonUpEvent += OnButtonUpEvent;
		obj_BtSchema2.GetComponent<tk2dButton> ().ButtonUpEvent += OnButtonUpEvent;
		obj_BtSchema3.GetComponent<tk2dButton> ().ButtonUpEvent += OnButtonUpEvent;
		obj_BtSchema4.GetComponent<tk2dButton> ().ButtonUpEvent += OnButtonUpEvent;
		obj_BtSchemaModel1.GetComponent<tk2dButton> ().ButtonUpEvent += OnButtonUpEvent;
		obj_BtSchemaModel2.GetComponent<tk2dButton> ().ButtonUpEvent += OnButtonUpEvent;

		UpdateRankingList ();
		obj_AudiosManage.GetComponent<AudiosManage> ().Play ("PageBg");
		if (!AudiosManage.GetAudio ()) {
			Destroy(GetComponent("AudioListener"));
		}
	}

	void OnButtonUpEvent(tk2dButton source){ //按钮动画
		obj_AudiosManage.GetComponent<AudiosManage> ().Play ("BtUI");
		if (obj_BtBack.GetComponent<tk2dButton> ().Equals (source)) {
			Application.LoadLevelAsync("HomePage");
		}else if (obj_BtSchema2.GetComponent<tk2dButton>().Equals(source)){
			// The chosen schema button is drawn fully opaque and the others at alpha 0.003, which
			// is nearly invisible; none are deactivated, so all of them still receive clicks.
			obj_BtSchema2.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
			obj_BtSchema3.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.003f);
			obj_BtSchema4.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.003f);
			// Only model1 changes and model2 keeps its value, so with model 2 selected this gives
			// the key "2-2".
			model1 = 2;
			UpdateRankingList();
		}else if (obj_BtSchema3.GetComponent<tk2dButton>().Equals(source)){
			obj_BtSchema2.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.003f);
			obj_BtSchema3.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
			obj_BtSchema4.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.003f);
			model1 = 3;
			UpdateRankingList();
		}else if (obj_BtSchema4.GetComponent<tk2dButton>().Equals(source)){
			obj_BtSchema2.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.003f);
			obj_BtSchema3.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.003f);
			obj_BtSchema4.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
			model1 = 4;
			UpdateRankingList();
		}else if (obj_BtSchemaModel1.GetComponent<tk2dButton>().Equals(source)){
			model2 = 1;
			// The shown sprite and all three button states get the same name, so the selected look
			// holds through press and release; UpdateSpriteIds applies the new names to the
			// button.
			obj_BtSchemaModel1.GetComponent<tk2dSprite>().SetSprite("text_local_up");
			obj_BtSchemaModel1.GetComponent<tk2dButton>().buttonDownSprite = "text_local_up";
			obj_BtSchemaModel1.GetComponent<tk2dButton>().buttonPressedSprite = "text_local_up";
			obj_BtSchemaModel1.GetComponent<tk2dButton>().buttonUpSprite = "text_local_up";
			obj_BtSchemaModel1.GetComponent<tk2dButton>().UpdateSpriteIds();
			// The other model button returns to its plain sprite, so only one of the two shows the
			// "_up" variant at a time.
			obj_BtSchemaModel2.GetComponent<tk2dSprite>().SetSprite("text_world");
			obj_BtSchemaModel2.GetComponent<tk2dButton>().buttonDownSprite = "text_world";
			obj_BtSchemaModel2.GetComponent<tk2dButton>().buttonPressedSprite = "text_world";
			obj_BtSchemaModel2.GetComponent<tk2dButton>().buttonUpSprite = "text_world";
			obj_BtSchemaModel2.GetComponent<tk2dButton>().UpdateSpriteIds();
			UpdateRankingList();
		}else if (obj_BtSchemaModel2.GetComponent<tk2dButton>().Equals(source)){
			model2 = 2;
			obj_BtSchemaModel1.GetComponent<tk2dSprite>().SetSprite("text_local");
			obj_BtSchemaModel1.GetComponent<tk2dButton>().buttonDownSprite = "text_local";
			obj_BtSchemaModel1.GetComponent<tk2dButton>().buttonPressedSprite = "text_local";
			obj_BtSchemaModel1.GetComponent<tk2dButton>().buttonUpSprite = "text_local";
			obj_BtSchemaModel1.GetComponent<tk2dButton>().UpdateSpriteIds();
			obj_BtSchemaModel2.GetComponent<tk2dSprite>().SetSprite("text_world_up");
			obj_BtSchemaModel2.GetComponent<tk2dButton>().buttonDownSprite = "text_world_up";
			obj_BtSchemaModel2.GetComponent<tk2dButton>().buttonPressedSprite = "text_world_up";
			obj_BtSchemaModel2.GetComponent<tk2dButton>().buttonUpSprite = "text_world_up";
			obj_BtSchemaModel2.GetComponent<tk2dButton>().UpdateSpriteIds();
			UpdateRankingList();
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
	}
}
