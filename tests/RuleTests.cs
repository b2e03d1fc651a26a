/*
 * Checks the game's rules without loading scenes: the top-ten score lists that GameOverData keeps
 * per key, how Util maps screen points to board cells, and how Util.GetSum adds a swiped line.
 * Scores reads a list's scores in the order they are stored.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : World
{
	static int[] Scores(string model)
	{
		return GameOverData.Get(model).Select(d => d.GetiScore()).ToArray();
	}

	[Fact]
	public void TopTenKeepsOrder_TieGoesBelowOlder_ScoreBeatingNoneIsDropped_OneListAKey()
	{
		// An unused list reads as ten zero scores, so these three scores push out three zeros.
		foreach (int score in new[] { 30, 50, 40 })
			GameOverData.Add(new GameOverData(0, 0, 0, score), "2-1");
		// This 40 ties with an older one and lands below it, which the double-hit values 0 and 9
		// tell apart.
		GameOverData.Add(new GameOverData(9, 0, 0, 40), "2-1");

		GameOverData[] list = GameOverData.Get("2-1");
		Assert.Equal(new[] { 50, 40, 40, 30, 0, 0, 0, 0, 0, 0 }, Scores("2-1"));
		Assert.Equal(0, list[1].GetiDoubleHit());
		Assert.Equal(9, list[2].GetiDoubleHit());

		for (int i = 0; i < 10; i++)
			GameOverData.Add(new GameOverData(0, 0, 0, 100 + i), "2-1");
		// After 100 to 109 fill the list, another 100 beats none of them and is dropped, leaving
		// exactly 109 down to 100.
		GameOverData.Add(new GameOverData(0, 0, 0, 100), "2-1");
		Assert.Equal(100, Scores("2-1").Min());
		Assert.Equal(Enumerable.Range(100, 10).Reverse(), Scores("2-1"));

		// Key "3-1" was never written, so it still reads as zeros.
		Assert.All(Scores("3-1"), s => Assert.Equal(0, s));
	}

	[Theory]
	[InlineData(2, 280, 195, -365)]
	[InlineData(3, 305, 220, -390)]
	[InlineData(4, 300, 215, -385)]
	public void EveryPointOnTheBoardMapsToACellOfIt_PointsOffItDoNot(int size, int right, int top, int bottom)
	{
		// Bounds are offsets from the screen point 360, 640; x is checked every pixel and y every
		// 5 pixels.
		for (int x = -right; x <= right; x++)
			for (int y = bottom; y <= top; y += 5)
			{
				Vector2 screen = new Vector2(x + 360, y + 640);
				Assert.True(Util.isInMoveCell(screen, size));
				int[] cell = Util.GetPointCell(screen, size);
				Assert.InRange(cell[0], 0, size - 1);
				Assert.InRange(cell[1], 0, size - 1);
			}
		// The top-left corner maps to cell 0, 0 and the bottom-right corner to size - 1 in both
		// indexes.
		Assert.Equal(new[] { 0, 0 }, Util.GetPointCell(new Vector2(360 - right, 640 + top), size));
		Assert.Equal(new[] { size - 1, size - 1 }, Util.GetPointCell(new Vector2(360 + right, 640 + bottom), size));
		Assert.False(Util.isInMoveCell(new Vector2(360 + right + 1, 640), size));
		Assert.False(Util.isInMoveCell(new Vector2(360 - right - 1, 640), size));
		Assert.False(Util.isInMoveCell(new Vector2(360, 640 + top + 1), size));
		Assert.False(Util.isInMoveCell(new Vector2(360, 640 + bottom - 1), size));
	}

	[Fact]
	public void GetSumAddsTheSwipedColumnOrRow()
	{
		// The array is 4 × 4, but only the 3 × 3 part that size 3 covers is filled.
		GameObject[,] board = new GameObject[4, 4];
		for (int x = 0; x < 3; x++)
			for (int y = 0; y < 3; y++)
			{
				board[x, y] = new GameObject("MoveCell");
				board[x, y].AddComponent<MoveCell>();
			}
		// The expected sums are built from the cells' own digits, so the test holds whatever
		// values the cells start with.
		System.Func<int, int, int> digit = (x, y) => board[x, y].GetComponent<MoveCell>().GetDigital();

		int column = digit(1, 0) + digit(1, 1) + digit(1, 2);
		int row = digit(0, 2) + digit(1, 2) + digit(2, 2);
		// For cell 1, 2, Up and Down add column x = 1, while Left and Right add row y = 2.
		Assert.Equal(column, Util.GetSum(new[] { 1, 2 }, board, 3, FingerGestures.SwipeDirection.Up));
		Assert.Equal(column, Util.GetSum(new[] { 1, 2 }, board, 3, FingerGestures.SwipeDirection.Down));
		Assert.Equal(row, Util.GetSum(new[] { 1, 2 }, board, 3, FingerGestures.SwipeDirection.Left));
		Assert.Equal(row, Util.GetSum(new[] { 1, 2 }, board, 3, FingerGestures.SwipeDirection.Right));
	}
}
