using UnityEngine;

public class ProgressBar : MonoBehaviour
{
	public Texture t_ProgressBar;

	void OnGUI ()
	{
		// Fixed pixel rectangle for a 720-wide layout, not scaled to the screen.
		GUI.DrawTexture (new Rect (0, 100, 720, 60), t_ProgressBar, ScaleMode.ScaleToFit);
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
