/*
 * Shrinks the object to 45% scale at start. After MoveToTop, the next Update starts one-second
 * tweens that grow it to full scale and move it to (0, 350). SetDigital shows a number in its text
 * mesh.
 */
using UnityEngine;

public class PromptNow : MonoBehaviour
{
	public GameObject obj_Bg;
	public GameObject obj_Digital;
	private STATE state;

	// Use this for initialization
	void Start ()
	{
		transform.localScale = new Vector3(0.45f, 0.45f, 1);
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(state)
		{
			case STATE.MOVE_TO_TOP:	
				iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "LoopType", iTween.LoopType.none, "EaseType", "easeInOutQuad", "time", 1f));
				iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", 350f, "LoopType", iTween.LoopType.none, "EaseType", "easeInOutQuad", "time", 1f));
				// Returning to NONE keeps later frames from restarting the tweens.
				state = STATE.NONE;
				break;
		}
	}

	public void MoveToTop()
	{
		iTween.Resume(gameObject);
		state = STATE.MOVE_TO_TOP;
	}

	public void SetDigital(int digital)
	{
		obj_Digital.GetComponent<tk2dTextMesh>().text = string.Empty + digital;
		obj_Digital.GetComponent<tk2dTextMesh>().Commit();
	}

	private enum STATE
	{
		NONE,
		MOVE_TO_TOP
	}
}
