using UnityEngine;

public class MoveCell : MonoBehaviour
{
	public GameObject obj_Bg;
	public GameObject obj_Digital;
	private STATE state;
	/// <summary>
	/// Set in Awake: Random.Range with int bounds excludes the maximum, so the value is 1 to 8.
	/// SetDigital changes only the text, not this value.
	/// </summary>
	private int digital;
	private static float MOVE_TIME = 0.8f;
	private float fMoveTime = MoveCell.MOVE_TIME;

	void Awake ()
	{
		digital = Random.Range(1, 9);
	}

	// Use this for initialization
	void Start ()
	{
		obj_Digital.GetComponent<tk2dTextMesh>().text = string.Empty + digital;
		obj_Digital.GetComponent<tk2dTextMesh>().Commit();
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(state)
		{
			case STATE.MOVE_TO_TOP:
		
				// Runs once: the state changes below, so the tweens are started a single time
				// rather than every frame.
				iTween.ScaleTo(gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "LoopType", iTween.LoopType.none, "EaseType", "easeInOutQuad", "time", fMoveTime));
				iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", 350f, "LoopType", iTween.LoopType.none, "EaseType", "easeInOutQuad", "time", fMoveTime));
				state = STATE.MOVING;
				break;
			case STATE.MOVING:
				// Counts down the same duration the tweens use, so the object is destroyed when
				// the flight ends.
				fMoveTime -= Time.deltaTime;
				if(fMoveTime <= 0)
				{
					Destroy(gameObject);
					return;
				}
				// Alpha falls linearly from 1 to 0, e.g. 0.4 s left of 0.8 gives 0.5.
				obj_Bg.GetComponent<tk2dSprite>().color = new UnityEngine.Color(1f, 1f, 1f, fMoveTime / MoveCell.MOVE_TIME);
				obj_Digital.SetActive(false);
			break;
		}
	}

	public void MoveTop()
	{
		iTween.Resume(gameObject);
		state = STATE.MOVE_TO_TOP;
	}

	/// <summary>
	/// Skips the flight and only fades out and destroys.
	/// </summary>
	public void Die()
	{
		state = STATE.MOVING;
	}

	public void SetBg(int index)
	{
		// Four background sprites exist, so any index maps onto move_bg_1 to move_bg_4.
		index %= 4;
		obj_Bg.GetComponent<tk2dSprite>().SetSprite("move_bg_" + (index + 1));
	}

	public void SetDigital(int digital)
	{
		obj_Digital.GetComponent<tk2dTextMesh>().text = string.Empty + digital;
		obj_Digital.GetComponent<tk2dTextMesh>().Commit();
	}

	public int GetDigital()
	{
		return digital;
	}
	
	private enum STATE
	{
		NONE,
		MOVE_TO_TOP,
		MOVING
	}
}
