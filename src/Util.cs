/*
 * Helpers for a square grid of MoveCell objects, 2x2 to 4x4. They map touch positions to a centred
 * 720x1280 space, test whether a touch lies on the grid, turn it into cell indices and sum cell
 * digits. GetPointCell sets no bounds of its own and relies on the same edges that isInMoveCell
 * checks.
 */
using UnityEngine;

public class Util : MonoBehaviour
{
	/// <summary>
	/// Writes length sums with the first index fixed, then length sums with the second index fixed,
	/// so resultBack needs 2*length slots. For example, a 3x3 grid fills slots 0-5.
	/// </summary>
	public static int[] GetResultForObj(int[] resultBack, GameObject[,] objArrayMatrix, int length)
	{
		int index = 0;
		
		//计算每行的和
		for(int i=0; i<length; i++)
		{
			int result = 0;
			for(int j=0; j<length; j++)
			{
				result += objArrayMatrix[i, j].GetComponent<MoveCell>().GetDigital();
			}
			
			resultBack[index] = result;
			index++;
		}
		
		//计算每列的和
		for(int i=0; i<length; i++)
		{
			int result = 0;
			for(int j=0; j<length; j++)
			{
				result += objArrayMatrix[j, i].GetComponent<MoveCell>().GetDigital();
			}
			
			resultBack[index] = result;
			index++;
		}
		
		return resultBack;
	}

	/// <summary>
	/// Edges count as inside. For a 2x2 grid the area is x -280..280 and y -365..195. Any other
	/// length returns true.
	/// </summary>
	public static bool isInMoveCell(Vector2 startPos, int length)
	{
		startPos = GetEasyVector2(startPos);
		switch(length)
		{
			case 2:
			if(startPos.x < -280 || startPos.y > 195 || startPos.x > 280 || startPos.y < -365)
			{
				return false;
			}
			break;
			
			case 3:
			
			if(startPos.x < -305 || startPos.y > 220 || startPos.x > 305 || startPos.y < -390)
			{
				return false;
			}
			break;
			
			case 4:
			if(startPos.x < -300 || startPos.y > 215 || startPos.x > 300 || startPos.y < -385)
			{
				return false;
			}
			break;
			
			default:
			break;
		}
		return true;
	}

	public static int[] GetPointCell(Vector2 startPos, int length)
	{
		startPos = Util.GetEasyVector2(startPos);
		switch(length)
		{
			case 2:
				// Each bound is offset to zero, then divided by the cell size rounded up, so the far
				// edge stays in the last cell, e.g. x = 100 on a 2x2 gives (100+280)/281 = 1. Index 0
				// is the left column and top row.
				int x = ((int)startPos.x + 280) / 281;
				int y = (195 - (int)startPos.y) / 281;
				return new int[]{x, y};
			
			case 3:
				int x1 = ((int)startPos.x + 305) / 204;
				int y1 = (220 - (int)startPos.y) / 204;
				return new int[]{x1, y1};
			
			case 4:
				int x2 = ((int)startPos.x + 300) / 151;
				int y2 = (215 - (int)startPos.y) / 151;
				return new int[]{x2, y2};
				
			default:
				return new int[]{-1, -1};
		}
	}

	/// <summary>
	/// On a 1080x1920 screen, (540, 960) scales by 2/3 to (360, 640) and becomes (0, 0).
	/// </summary>
	public static Vector2 GetEasyVector2(Vector2 startPos)
	{
		float fScaleX = (float)720 / Screen.width;
		float fScaleY = (float)1280 / Screen.height;
		
		return new Vector2((startPos.x*fScaleX - 360), (startPos.y*fScaleY - 640));
	}

	/// <summary>
	/// Other directions return -1.
	/// </summary>
	public static int GetSum(int[] pointXY, GameObject[,] objArrayMatrix, int length, FingerGestures.SwipeDirection direction)
	{
		switch(direction)
		{
			case FingerGestures.SwipeDirection.Up:
			case FingerGestures.SwipeDirection.Down:
				int resultX = 0;
				for(int i=0; i<length; i++)
				{
					resultX += objArrayMatrix[pointXY[0], i].GetComponent<MoveCell>().GetDigital();
				}
				return resultX;
						
			case FingerGestures.SwipeDirection.Right:
			case FingerGestures.SwipeDirection.Left:
				int resultY = 0;
				for(int i=0; i<length; i++)
				{
					resultY += objArrayMatrix[i, pointXY[1]].GetComponent<MoveCell>().GetDigital();
				}
				return resultY;
			
			default:
				return -1;
		}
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
