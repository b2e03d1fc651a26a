/*
 * Drives the menu scenes through the scripted player inherited from World: each test starts a
 * scene, types commands such as tap, key, swipe, wait and show, and compares the printed log.
 * Scene changes print as "scene Name", platform calls as "android ...", and sounds carry "(muted)"
 * while the sound switch is off. Settings such as the sound switch and the chosen board size
 * outlive scene changes, so the order of commands inside a test matters.
 */
using Xunit;

public class MenuTests : World
{
	[Fact]
	public void WelcomeChecksTheSignatureAndQuitsOnTheStandInPhone()
	{
		Assert.Equal("scene Welcome\nquit\n", Start("Welcome"));
	}

	[Fact]
	public void WelcomeMainOpensHomePageAfterTwoAndAHalfSeconds()
	{
		// No scene is started here, so the scenes are registered and the component is put on a
		// GameObject named Main by hand.
		Scenes.Register();
		new UnityEngine.GameObject("Main").AddComponent<WelcomeMain>();

		// Waits add up: 2.45 s stays under 2.5 s, and the extra 0.1 s makes 2.55 s, so only the
		// second log holds the scene change.
		Assert.DoesNotContain("scene", Do("wait 2.45"));
		Assert.StartsWith("scene HomePage\n", Do("wait 0.1"));
	}

	[Fact]
	public void HomeMenuAnimatesShowsAdsAndLeadsToEachScreen()
	{
		Assert.Equal("scene HomePage\nandroid showBanner\nandroid showPop\nsound HomeBg\n", Start("HomePage"));
		// Half a second in, the Title is not yet logged at its resting place 360 640 0.
		Assert.DoesNotContain("Title 360 640 0", Do("wait 0.5", "show"));
		Assert.Equal("android shareMsg HomePageMain,11\nsound BtUI\n", Do("tap BtShare"));
		// On the home page Escape only calls the platform's back handler; on Help it opens the
		// exit panel instead.
		Assert.Equal("android btBack\n", Do("key Escape"));
		Assert.Contains("scene RankingList", Do("tap BtRankingList"));
		Assert.Contains("scene HomePage", Do("tap BtBack"));
		Assert.Contains("scene Help", Do("tap BtHelp"));
		Assert.Contains("scene HomePage", Do("tap BtOK"));
		Assert.Contains("scene SelectSchema", Do("tap BtStart"));
	}

	[Fact]
	public void SoundSwitchFlipsTheSettingIconAndListener_EachSceneHonoursItWhenItStarts()
	{
		Start("HomePage");
		// The click sound of BtSound already plays muted, so the setting flips before that sound
		// is played.
		Assert.Equal("sound BtUI (muted)\n", Do("tap BtSound"));
		Assert.Contains("IconError", Do("show"));

		// The short wait lets the new scene start and play its own background sound, which follows
		// the stored setting.
		Assert.Contains("sound PageBg (muted)", Do("tap BtStart", "wait 0.1"));
		string home = Do("tap BtBack", "wait 0.1", "show");
		Assert.Contains("sound HomeBg (muted)", home);
		Assert.Contains("IconError", home);

		Assert.Equal("sound BtUI\n", Do("tap BtSound"));
		Assert.DoesNotContain("IconError", Do("show"));
		Assert.Contains("sound PageBg\n", Do("tap BtHelp", "wait 0.1"));
	}

	[Fact]
	public void ModeSelectHighlightsAndStoresTheSize_RestoresItOnReturn_StoresTheMode()
	{
		Start("SelectSchema");
		// The chosen size button is shown at alpha 1 and the others at 0.003.
		string show = Do("tap SelectSchema_4", "show");
		Assert.Contains("SelectSchema_2 360 640 0 sprite blank 0.003", show);
		Assert.Contains("SelectSchema_4 360 640 0 sprite blank 1", show);

		Assert.Contains("scene HomePage", Do("tap BtBack"));
		// Coming back to SelectSchema highlights size 4 again and dims size 3, so the stored size
		// is read when the scene starts.
		show = Do("tap BtStart", "wait 0.1", "show");
		Assert.Contains("SelectSchema_3 360 640 0 sprite blank 0.003", show);
		Assert.Contains("SelectSchema_4 360 640 0 sprite blank 1", show);

		Do("tap BtZanSchema");
		Assert.Equal(2, LevelChangeModel.GetModel2());
	}

	[Fact]
	public void BackKeyOpensTheExitPanel_Bt2OrBackHidesIt_Bt1Quits()
	{
		Start("Help");
		// Each Escape toggles the panel; bt2 hides it and bt1 quits.
		Assert.Contains("ExitPanel/bt1", Do("key Escape", "show"));
		Assert.DoesNotContain("ExitPanel", Do("key Escape", "show"));
		Assert.DoesNotContain("ExitPanel", Do("key Escape", "tap bt2", "show"));
		Assert.Equal("quit\n", Do("key Escape", "tap bt1"));
	}

	[Fact]
	public void RankingShowsTenRowsOfTheChosenSizeAndMode_TabsSwitchListAndSprites()
	{
		// The record is stored under key "3-2", size 3 and mode 2, and none of the tabs selected
		// when the scene opens shows it.
		GameOverData.Add(new GameOverData(3, 1, 7, 42), "3-2");
		Start("RankingList");
		// Ten rows of three text cells give 30 zeros before any tab is tapped.
		Assert.Equal(30, System.Text.RegularExpressions.Regex.Matches(Do("show"), "TextCell\\d+/Text\\d .* text 0\n").Count);

		// Size 3 alone is not enough; Text3 stays 0 until mode 2 is also chosen.
		Assert.Contains("TextCell1/Text3 360 640 -0.1 text 0", Do("tap BtSchema3", "show"));
		string show = Do("tap BtSchemaModel2", "show");
		// The constructor's arguments 3, 1, 7, 42 show up as 7 in Text1, 3 in Text2 and 42 in
		// Text3.
		Assert.Contains("TextCell1/Text1 360 640 -0.1 text 7", show);
		Assert.Contains("TextCell1/Text2 360 640 -0.1 text 3", show);
		Assert.Contains("TextCell1/Text3 360 640 -0.1 text 42", show);
		Assert.Contains("TextCell2/Text3 360 640 -0.1 text 0", show);
		// The sprite name ending in "_up" marks the selected mode tab.
		Assert.Contains("BtSchemaModel1 360 640 0 sprite text_local 1", show);
		Assert.Contains("BtSchemaModel2 360 640 0 sprite text_world_up 1", show);
		Assert.Contains("BtSchema3 360 640 0 sprite blank 1", show);

		show = Do("tap BtSchema2", "show");
		Assert.Contains("TextCell1/Text3 360 640 -0.1 text 0", show);
		Assert.Contains("BtSchema3 360 640 0 sprite blank 0.003", show);
		Assert.Contains("BtSchemaModel1 360 640 0 sprite text_local_up 1", Do("tap BtSchemaModel1", "show"));
	}

	[Fact]
	public void HelpTurnsFourPagesBySwipeOrButton_WrappingRound()
	{
		Start("Help");
		// Pages are 720 apart, so swiping right from the first page wraps to the fourth at 360 - 3
		// × 720 = -1800.
		Assert.Contains("Help -1800 640 0", Do("swipe 360 640 Right", "wait 1", "show"));
		Assert.Contains("Help 360 640 0", Do("tap BtNext", "wait 1", "show"));
		Assert.Contains("Help -360 640 0", Do("swipe 360 640 Left", "wait 1", "show"));
		Assert.Contains("Help 360 640 0", Do("tap BtLast", "wait 1", "show"));
		Assert.Contains("scene HomePage", Do("tap BtOK"));
	}
}
