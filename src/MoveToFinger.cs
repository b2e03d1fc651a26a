/*
 * Moves this object to the touch point whenever a finger goes down, and listens to FingerGestures
 * only while the object is enabled.
 */
using UnityEngine;

public class MoveToFinger : MonoBehaviour
{
	void OnEnable()
	{
		FingerGestures.OnFingerDown += OnFingerDown;
	}

	void OnDisable()
	{
		FingerGestures.OnFingerDown -= OnFingerDown;
	}

	void OnFingerDown( int fingerIndex, Vector2 fingerPos )
	{
		transform.position = GetWorldPos( fingerPos );
	}

	Vector3 GetWorldPos( Vector2 screenPos )
	{
		Camera cam = Camera.main;
		// Uses the current depth gap to the main camera, so the object keeps that distance while
		// it moves.
		return cam.ScreenToWorldPoint( new Vector3(screenPos.x, screenPos.y, Mathf.Abs(transform.position.z - cam.transform.position.z) ) );
	}
}
