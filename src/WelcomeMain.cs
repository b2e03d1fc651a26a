/*
 * Loads the HomePage scene through LoadMain, first called after 2.5 seconds.
 */
using UnityEngine;

public class WelcomeMain : MonoBehaviour {

	void Start () {
		InvokeRepeating("LoadMain",2.5f,0f);	
	}

	void Update () {	
	}

	void LoadMain(){
		Application.LoadLevelAsync("HomePage");
	}
}
