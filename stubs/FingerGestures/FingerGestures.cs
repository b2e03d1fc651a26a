// Stand-in for FingerGestures' global finger events, written from what src/ calls. Drag and Swipe are
// the host side: they raise the events of finger 0 at a screen point.
using UnityEngine;

public static class FingerGestures
{
	public enum SwipeDirection { Right, Left, Up, Down }

	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerDragBeginEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 startPos);
	public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void FingerDragEndEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerSwipeEventHandler(int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);

	public static event FingerDownEventHandler OnFingerDown;
	public static event FingerDragBeginEventHandler OnFingerDragBegin;
	public static event FingerDragMoveEventHandler OnFingerDragMove;
	public static event FingerDragEndEventHandler OnFingerDragEnd;
	public static event FingerSwipeEventHandler OnFingerSwipe;

	/// <summary>Host side: down, drag begin, drag move and drag end, all at pos.</summary>
	public static void Drag(Vector2 pos)
	{
		if (OnFingerDown != null)
			OnFingerDown(0, pos);
		if (OnFingerDragBegin != null)
			OnFingerDragBegin(0, pos, pos);
		if (OnFingerDragMove != null)
			OnFingerDragMove(0, pos, new Vector2(0, 0));
		if (OnFingerDragEnd != null)
			OnFingerDragEnd(0, pos);
	}

	/// <summary>Host side: a drag at start, then the swipe from there.</summary>
	public static void Swipe(Vector2 start, SwipeDirection direction)
	{
		Drag(start);
		if (OnFingerSwipe != null)
			OnFingerSwipe(0, start, direction, 1000f);
	}
}
