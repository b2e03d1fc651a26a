/*
 * xUnit tests that play the game through player commands. Start and Do, taken from World, run a
 * scene and command lines and hand back the printed text, which the tests search for scenes,
 * sounds, logs and show lines. Round and Swipe reach a board and make a right or wrong move by
 * reading the board off show. Text pulls a label's text from a show line. Results are checked on
 * the screen, through LevelChangeGameOver's stored totals, and, for the rankings, through
 * GameOverData.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : World
{
	/// <summary>From the mode screen into a round of that size and mode.</summary>
	string Round(int size, string mode)
	{
		Start("SelectSchema");
		// wait 0.1 is six frames, enough for the Game scene loaded by the mode tap to start.
		return Do("tap SelectSchema_" + size, "tap Bt" + mode + "Schema", "wait 0.1");
	}

	/// <summary>Once the last swipe's tiles have flown, reads the front tiles and the target from the screen and swipes a line whose sum is, or with right false is not, the target.</summary>
	string Swipe(int size, bool right)
	{
		string[] show = Do("wait 0.1", "show").Split('\n');
		// show lists front first, so the first size*size digit lines are the tiles in front; w[1]
		// and w[2] are screen x and y, and w[5] is the text after the text tag.
		var tiles = show.Where(l => l.StartsWith("MoveCell/Digital ")).Take(size * size)
			.Select(l => l.Split(' ')).Select(w => new { x = w[1], y = w[2], digit = int.Parse(w[5]) }).ToList();
		int target = int.Parse(show.First(l => l.StartsWith("DigitalPrompt/Digital ")).Split(' ')[5]);
		foreach (var t in tiles)
		{
			// Tiles sharing an x form a column, swiped Up, and tiles sharing a y form a row,
			// swiped Left; the first line whose sum check agrees with right is used.
			if ((tiles.Where(o => o.x == t.x).Sum(o => o.digit) == target) == right)
				return Do("swipe " + t.x + " " + t.y + " Up");
			if ((tiles.Where(o => o.y == t.y).Sum(o => o.digit) == target) == right)
				return Do("swipe " + t.x + " " + t.y + " Left");
		}
		throw new Xunit.Sdk.XunitException("no such line on the board");
	}

	static string Text(string show, string name)
	{
		// Returns everything after the text tag, so a text holding spaces comes back whole.
		return show.Split('\n').First(l => l.StartsWith(name + " ")).Split(" text ")[1];
	}

	[Fact]
	public void GameShowsTheStoredModesRound_ARandomTune_TheStartPrompt()
	{
		string start = Round(3, "Zan");
		Assert.Contains("scene Game", start);
		Assert.Matches("sound Bg[123]\n", start);
		string show = Do("show");
		Assert.Equal("45.00s", Text(show, "ZanSchema/ShowTimeText"));
		Assert.DoesNotContain("ArcadeSchema", show);
		Assert.Contains("ZanSchema/Model3Panel", show);
		Assert.Contains("StartPrompt", show);
		string[] digits = show.Split('\n').Where(l => l.StartsWith("MoveCell/Digital ")).Select(l => l.Split(' ')[5]).ToArray();
		// A 3 board gives 18 digit lines, twice its nine cells, each digit 1 to 8.
		Assert.Equal(18, digits.Length);
		Assert.All(digits, d => Assert.InRange(int.Parse(d), 1, 8));
	}

	[Fact]
	public void ArcadeRoundScoresARightSwipe_TimeOutShowsGameOverWhichOpensGameOver()
	{
		Round(2, "Arcade");
		Assert.Contains("sound Game_Combo_Sound1", Swipe(2, true));
		Assert.Equal("11", Text(Do("show"), "ArcadeSchema/ShowScoreText"));
		Assert.DoesNotContain("StartPrompt", Do("show"));

		// wait 3.6 is 216 frames, and GameOver at 360 640 sits at the camera's centre.
		Assert.Contains("GameOver 360 640 0", Do("wait 3.6", "show"));
		Assert.Contains("scene GameOver", Do("tap GameOver"));
	}

	[Fact]
	public void ArcadeScoresFivePlusSpeedPlusCombo_RefillsTheClock_WrongSwipeCountsAndGoesOn_TimeOutStoresTotals()
	{
		Round(4, "Arcade");
		Swipe(4, true);
		Do("wait 1");
		Swipe(4, true);
		string show = Do("wait 0.1", "show");
		Assert.Equal("22", Text(show, "ArcadeSchema/ShowScoreText"));
		Assert.Equal("11.90s", Text(show, "ArcadeSchema/ShowTimeText"));

		Assert.Contains("sound Error", Swipe(4, false));
		show = Do("wait 0.1", "show");
		Assert.Equal("22", Text(show, "ArcadeSchema/ShowScoreText"));
		Assert.Contains("WrongIcon", show);
		Assert.StartsWith("11.7", Text(show, "ArcadeSchema/ShowTimeText"));
		Assert.DoesNotContain("GameOver", show);

		Assert.Contains("GameOver 360 640 0", Do("wait 12", "show"));
		// These are the score, right, wrong and double-hit totals stored when time ran out.
		Assert.Equal(new[] { 22, 2, 1, 2 }, new[] { LevelChangeGameOver.GetScore(), LevelChangeGameOver.GetRight(), LevelChangeGameOver.GetWrong(), LevelChangeGameOver.GetDoubleHit() });
	}

	[Fact]
	public void ZanRoundRunsOneClock_AWrongSwipeEndsIt()
	{
		Round(4, "Zan");
		Swipe(4, true);
		string show = Do("wait 1", "show");
		Assert.Equal("21", Text(show, "ZanSchema/ShowScoreText"));
		Assert.StartsWith("44.0", Text(show, "ZanSchema/ShowTimeText"));

		Swipe(4, false);
		Assert.Contains("GameOver 360 640 0", Do("wait 0.1", "show"));
		Assert.Equal(1, LevelChangeGameOver.GetWrong());
	}

	[Fact]
	public void ZanComboStartsAgainAfterALongGap_AndBuildsFromThere()
	{
		Round(4, "Zan");
		Swipe(4, true);
		// This gap breaks the combo, so the next right swipe logs the reset line and the one after
		// it logs the combo line.
		Do("wait 23");
		Assert.Contains("log 连击失败", Swipe(4, true));
		Assert.Contains("log 连击\n", Swipe(4, true));
		Swipe(4, false);
		Do("wait 0.1");
		Assert.Equal(2, LevelChangeGameOver.GetDoubleHit());
	}

	[Fact]
	public void DragLightsTheTileUnderTheFinger_SwipeOffTheBoardRestoresTheTiles()
	{
		Round(2, "Arcade");
		string show = Do("drag 223 693", "show");
		// The Bg under the finger switches to move_bg_2 while its neighbour at 498.5 stays
		// move_bg_1.
		Assert.Contains("MoveCell/Bg 223 693 -3.1 sprite move_bg_2", show);
		Assert.Contains("MoveCell/Bg 498.5 693 -3.1 sprite move_bg_1", show);

		// y 1200 is off the board, so the swipe plays no sound and scores nothing, and the lit
		// tile goes back.
		string swipe = Do("swipe 360 1200 Left");
		Assert.DoesNotContain("sound", swipe);
		show = Do("show");
		Assert.Contains("MoveCell/Bg 223 693 -3.1 sprite move_bg_1", show);
		Assert.Equal("0", Text(show, "ArcadeSchema/ShowScoreText"));
	}

	[Fact]
	public void PauseFreezesTheClock_BtPause1Resumes_BtPause2Restarts_BtPause3GoesHome()
	{
		Round(4, "Arcade");
		Swipe(4, true);
		string paused = Text(Do("wait 0.5", "tap BtPause", "show"), "ArcadeSchema/ShowTimeText");
		string show = Do("wait 1", "show");
		Assert.Contains("PausePanel/BtPause1", show);
		Assert.Equal(paused, Text(show, "ArcadeSchema/ShowTimeText"));

		show = Do("tap BtPause1", "wait 0.5", "show");
		Assert.DoesNotContain("PausePanel", show);
		Assert.NotEqual(paused, Text(show, "ArcadeSchema/ShowTimeText"));

		Assert.Contains("scene Game", Do("tap BtPause", "tap BtPause2"));
		// Leaving pause by restart or by going home must put Time.timeScale back to 1, since every
		// frame's deltaTime is Host.Step times it.
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("scene HomePage", Do("tap BtPause", "tap BtPause3"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GameOverEntersTheTopTenOfItsSizeAndMode_ShowsTheBest_CountsUp_LeadsOn()
	{
		// In the seeded records, the Zan round's 21 lands above the 10 under 4-2 in the list
		// BtSchemaModel2 opens, while the 50 under 4-1 stays out of it.
		GameOverData.Add(new GameOverData(0, 0, 0, 50), "4-1");
		GameOverData.Add(new GameOverData(0, 0, 0, 10), "4-2");
		Round(4, "Zan");
		Swipe(4, true);
		Swipe(4, false);
		Assert.Contains("sound GameOver", Do("wait 0.1", "tap GameOver"));
		string show = Do("wait 1.8", "show");
		// The score text is not yet final after 1.8 seconds and reads 21 one second later.
		Assert.NotEqual("最高分：21分    得分21分", Text(show, "ScoreText"));
		show = Do("wait 1", "show");
		Assert.Equal("最高分：21分    得分21分", Text(show, "ScoreText"));
		Assert.Equal(new[] { "1", "1", "1" }, new[] { Text(show, "RightText"), Text(show, "ErrorText"), Text(show, "DoubleHitText") });

		// Sharing sends GameOverMain and the score to the Android side's shareMsg, then plays the
		// button sound, and prints nothing else.
		Assert.Equal("android shareMsg GameOverMain,21\nsound BtUI\n", Do("tap BtShare"));
		Assert.Contains("scene Game", Do("tap BtResume"));
		Do("key Escape");
		Assert.Contains("scene HomePage", Do("tap BtPause", "tap BtPause3"));
		show = Do("tap BtRankingList", "tap BtSchema4", "tap BtSchemaModel2", "show");
		Assert.Equal("21", Text(show, "TextCell1/Text3"));
		Assert.Equal("10", Text(show, "TextCell2/Text3"));
	}
}
