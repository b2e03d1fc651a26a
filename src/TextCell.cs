/*
 * Fills one ranking row from a GameOverData record: the three text meshes show the GetiRight,
 * GetiDoubleHit and GetiScore values, and each is committed right after being set so it displays
 * the new text.
 */
using UnityEngine;

public class TextCell : MonoBehaviour {

	public GameObject obj_Text1;
	public GameObject obj_Text2;
	public GameObject obj_Text3;

	public void SetGameData(GameOverData data){
		obj_Text1.GetComponent<tk2dTextMesh> ().text = data.GetiRight () + string.Empty;
		obj_Text1.GetComponent<tk2dTextMesh> ().Commit ();
		obj_Text2.GetComponent<tk2dTextMesh> ().text = data.GetiDoubleHit () + string.Empty;
		obj_Text2.GetComponent<tk2dTextMesh> ().Commit ();
		obj_Text3.GetComponent<tk2dTextMesh> ().text = data.GetiScore () + string.Empty;
		obj_Text3.GetComponent<tk2dTextMesh> ().Commit ();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
