// Stand-in for 2D Toolkit's button, sprite and text mesh, written from what src/ calls. Nothing is
// drawn: a sprite keeps its name and colour, a text mesh its text. Tap is the host side.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonUpEvent;

	public string buttonDownSprite;
	public string buttonUpSprite;
	public string buttonPressedSprite;

	public void UpdateSpriteIds()
	{
		GetComponent<tk2dSprite>().SetSprite(buttonUpSprite);
	}

	/// <summary>Host side: a tap raises ButtonUpEvent, on an active button only.</summary>
	public void Tap()
	{
		if (gameObject.activeInHierarchy && ButtonUpEvent != null)
			ButtonUpEvent(this);
	}
}

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public string spriteName = "blank";

	public void SetSprite(string name)
	{
		spriteName = name;
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	public void Commit()
	{
	}
}
