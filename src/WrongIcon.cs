using UnityEngine;

public class WrongIcon : MonoBehaviour
{
	private float fElapsed = 0;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Time runs at 1.5x, so the icon lives about 1.33 s.
		fElapsed += Time.deltaTime * 1.5f;
		if(fElapsed >= 2)
		{
			Destroy(gameObject);
		}
		
		// Alpha rises 0 to 1 at fElapsed 1, then falls back to 0.
		gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1 - Mathf.Abs(1 - fElapsed));
	}
}
