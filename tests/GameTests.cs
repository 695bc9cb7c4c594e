/*
 * Drives the game scene through the host's text commands and checks what the controller shows
 * afterwards. Each test calls Game, which starts a fresh scene through Play.Start with a seed and
 * an optional hook that sees the controller before its first frame, and keeps that controller in g
 * for the helpers. Launch and LaunchUntil read the target colour off ColorMUI and tap the matching
 * button, so their launches always match. A restart rebuilds the scene, so g must then be fetched
 * again from the object named controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
	/// <summary>
	/// The controller the helpers read; it goes stale after any restart and must be reassigned.
	/// </summary>
	touch g;

	/// <summary>
	/// The hook gets the controller's touch component after the scene loads and before the first
	/// frame, which is where the level pictures can still be replaced.
	/// </summary>
	touch Game(int seed = 1, Action<touch> before = null)
	{
		g = Start(false, seed, c => before?.Invoke(c.GetComponent<touch>())).GetComponent<touch>();
		return g;
	}

	/// <summary>
	/// Ordered so that position i holds the button the Cb(i+1) command taps.
	/// </summary>
	GameObject[] Buttons => new[] { g.color1UI, g.color2UI, g.color3UI, g.color4UI };

	/// <summary>
	/// A 1-based button number: a match on color3UI gives 3, and if no button matches, FindIndex
	/// gives -1 and the result is 0.
	/// </summary>
	int Target => 1 + Array.FindIndex(Buttons, b => b.GetComponent<Image>().color == g.ColorMUI.color);

	void Launch() => Drop(Target);

	/// <summary>
	/// The grid's cells in child order, one per pixel of a 9x9 level picture.
	/// </summary>
	Image[] Cells => g.designUi.transform.Cast<Transform>().Select(c => c.GetComponent<Image>()).ToArray();

	/// <summary>
	/// The cap of 60 launches keeps an unreachable condition from looping forever; the final assert
	/// then fails the test instead.
	/// </summary>
	void LaunchUntil(Func<bool> done)
	{
		for (int i = 0; i < 60 && !done(); i++)
			Launch();
		Assert.True(done());
	}

	/// <summary>
	/// Level picture k holds only the pixels that pixels(k) gives.
	/// </summary>
	static Action<touch> Pictures(Func<int, (int index, float alpha)[]> pixels) => t =>
	{
		for (int k = 0; k < t.tex.Length; k++)
		{
			// One entry per cell; pixels not listed keep the array's default value, and SetPixels
			// reads the rows from the bottom.
			Color[] c = new Color[81];
			foreach (var p in pixels(k))
				c[p.index] = new Color(1, 1, 1, p.alpha);
			t.tex[k].SetPixels(c);
		}
	};

	/// <summary>
	/// The first cell still drawn in the to-fill colour, or -1 when none is left, so a change
	/// across a launch shows a cell was filled.
	/// </summary>
	int Lit => Array.FindIndex(Cells, c => c.color == new Color(0.2f, 0.2f, 0.2f, 0));

	[Fact]
	public void GameStartsAtLevelOneWithTheSavedBest()
	{
		// Saved before the first frame, so the scene reads 250 at start.
		Game(before: t => PlayerPrefs.SetFloat("BestScore", 250));
		Assert.Equal("Level 1", g.levelT.text);
		Assert.Equal("250", g.scoreB.text);
		Assert.Equal(3, Program.Hearts(g.heart1UI, g.heart2UI, g.heart3UI));
		Assert.Equal("81 Left", g.scoreCounter.text);
		Assert.Equal(new[] { -670f, -640, -640, -640 }, Buttons.Select(b => b.GetComponent<RectTransform>().anchoredPosition.y));
		Assert.InRange(Target, 1, 4);
		// The countdown spans 6 s and has run for only the one 0.02 s frame of Start.
		Assert.Equal(6, g.sl.maxValue);
		Assert.InRange(g.sl.value, 5.9f, 6);
	}

	[Fact]
	public void LaunchScoresChargeTimesMultiplierAndFillsACell()
	{
		Game();
		// Each target is kept so the loop below can check that it repeats neither of the two
		// before it.
		var targets = new List<Color> { g.ColorMUI.color };
		Launch();
		Assert.Equal("18", g.score.text);
		Assert.Equal("x 4", g.scoreMul.text);
		Assert.Equal("80 Left", g.scoreCounter.text);
		Assert.Equal(1, Cells.Count(i => i.color == new Color(0.35f, 0.35f, 0.35f)));
		Assert.Equal(1, Program.Blocks());
		for (int i = 0; i < 4; i++)
		{
			targets.Add(g.ColorMUI.color);
			Launch();
		}
		for (int i = 3; i < targets.Count; i++)
			Assert.True(targets[i] != targets[i - 1] && targets[i] != targets[i - 2]);
	}

	[Fact]
	public void MouseHoldAndReleaseLaunchesToo()
	{
		Game();
		// press, wait and release are the mouse path; the 1.2 s hold is the same full charge as in
		// Drop, so the score again comes out at 18.
		Do("tap Cb" + Target, "press 540 1200", "wait 1.2", "release");
		Assert.Equal("18", g.score.text);
		Assert.Equal(1, Program.Blocks());
	}

	[Fact]
	public void ColourButtonsLowerTheirOwnAndHideTheIndicator()
	{
		Game();
		for (int i = 1; i <= 4; i++)
		{
			// Target % 4 + 1 is the next button, wrapping 4 to 1, so this attempt uses a wrong
			// colour and raises the indicator.
			Do("tap Cb" + (Target % 4 + 1), "touch 540 1200", "lift");
			Assert.True(g.buttonIndi.activeSelf);
			Do("tap Cb" + i);
			Assert.False(g.buttonIndi.activeSelf);
			Assert.Equal(Enumerable.Range(1, 4).Select(b => b == i ? -670f : -640), Buttons.Select(b => b.GetComponent<RectTransform>().anchoredPosition.y));
		}
	}

	[Fact]
	public void ShortHoldsWrongColoursAndPressesOutsideThePlayAreaLaunchNothing()
	{
		Game();
		// Holds at y 200 lie outside the play area; here only the absence of an exception from
		// either path is checked.
		Do("tap Cb" + Target, "touch 540 200", "wait 1.2", "lift", "press 540 200", "wait 1.2", "release");
		Assert.DoesNotContain("Exception", Out);
		// A 0.5 s hold is too short to launch.
		Do("touch 540 1200", "wait 0.5", "lift");
		Do("tap Cb" + (Target % 4 + 1), "touch 540 1200", "wait 1.2");
		Assert.True(g.buttonIndi.activeSelf);
		Do("lift", "tap Cb" + Target, "touch 540 200", "wait 1.2");
		// The right colour held outside the play area creates no fill timer.
		Assert.Null(Find("fillTimer(Clone)"));
		Do("lift", "wait 0.1");
		Assert.Equal(0, Program.Blocks());
		Assert.Equal("0", g.score.text);
		Assert.Equal("81 Left", g.scoreCounter.text);
	}

	[Fact]
	public void CountdownCostsHeartsUntilGameOver()
	{
		Game();
		// One run-out countdown costs a heart and restarts the slider.
		Do("wait 6.1");
		Assert.Equal(2, Program.Hearts(g.heart1UI, g.heart2UI, g.heart3UI));
		Assert.InRange(g.sl.value, 5.8f, 6);
		Launch();
		Assert.InRange(g.sl.value, 5, 6);
		// Two more run-outs stop time; the crown shows because this round's score is saved as the
		// best.
		Do("wait 12");
		Assert.Equal(0, Time.timeScale);
		Assert.True(g.panelRetry.activeSelf && g.crown.activeSelf && !g.panelContinue.activeSelf);
		Assert.Equal(g.oscore, PlayerPrefs.GetFloat("BestScore"));

		// Past 25 s, with no continue used, the continue panel shows; a score under the best hides the crown.
		Do("restart", "wait 18.1");
		g = Find("controller").GetComponent<touch>();
		Assert.True(g.panelContinue.activeSelf && !g.panelRetry.activeSelf && !g.crown.activeSelf);
		// The best of 18 comes from the launch before the restart; this round scored nothing.
		Assert.Equal("18", g.scoreB.text);
	}

	[Fact]
	public void ContinueAfterTheRewardedVideoWithOneHeart()
	{
		Game();
		Do("wait 18.1", "restart", "wait 18.1");
		g = Find("controller").GetComponent<touch>();
		Do("tap timeUp");
		Assert.Contains("ad: interstitial shown", Out);
		Assert.True(g.panelContinue.activeSelf && g.gameEnded);
		Do("tap CallVideoAd");
		// Counted here so the next game end can be shown to load exactly one more.
		int loaded = Lines("Interstitial Ad Loaded");
		Assert.Contains("ad: rewarded video shown", Out);
		Assert.False(g.panelContinue.activeSelf);
		Assert.Equal(1, Program.Hearts(g.heart1UI, g.heart2UI, g.heart3UI));
		Assert.Equal(1, Time.timeScale);

		// Once the continue is used, only a score over 1500 brings the panel back.
		Do("wait 6.1");
		Assert.Equal(loaded + 1, Lines("Interstitial Ad Loaded"));
		Assert.True(g.panelRetry.activeSelf && !g.panelContinue.activeSelf);
		Do("restart", "wait 18.1", "tap CallVideoAd");
		g = Find("controller").GetComponent<touch>();
		LaunchUntil(() => g.oscore > 1500);
		Do("wait 6.1");
		Assert.True(g.panelContinue.activeSelf);

		// Each video closes once, for the running scene only.
		Assert.Equal(2, Lines("Reward Ad Closed"));
	}

	[Fact]
	public void EachTimeUpShowsAnInterstitialThatReloadsTheAds()
	{
		Game();
		Do("tap timeUp", "tap timeUp");
		Assert.Equal(2, Lines("Interstitial Ad Closed"));
	}

	[Fact]
	public void LevelCompleteUnlocksTheNextUpToTheCongratulations()
	{
		// Picture k has its only opaque pixel at index k, so every level needs a single block.
		Game(before: Pictures(k => new[] { (k, 1f) }));
		int lit = Lit;
		Launch();
		Assert.NotEqual(lit, Lit);
		Assert.True(g.panelNext.activeSelf);
		Assert.Equal("Level 2\n Great Job!", g.nextLevelT.text);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(2, PlayerPrefs.GetInt("maxLevel"));
		Assert.Equal(16, PlayerPrefs.GetInt("TotalBlock"));
		Do("tap playNextLevelAnim", "tap arrangeNewLevel");
		Assert.Equal("nextLevelT", g.newLevel.state);
		Assert.False(g.panelNext.activeSelf);
		Assert.Equal("Level 2", g.levelT.text);
		Assert.Equal("1 Left", g.scoreCounter.text);
		Assert.Equal(1, Time.timeScale);
		// Levels 2 through 20 each take one launch; after the twentieth the congratulations panel
		// shows.
		for (int level = 2; level <= 20; level++)
		{
			// The block of the last level stood still under the panel: it must fly clear first.
			lit = Lit;
			Do("wait 0.5");
			Launch();
			Do("tap playNextLevelAnim", "tap arrangeNewLevel");
			Assert.NotEqual(lit, Lit);
		}
		Assert.True(g.panelCongo.activeSelf);
		Assert.Equal(20, PlayerPrefs.GetInt("maxLevel"));
	}

	[Fact]
	public void PictureRowsAreReadFlippedAndOnlyOpaquePixelsCount()
	{
		// Pixel 0 is the bottom-left and pixel 80 the top-right; flipping rows puts them at cells
		// 72 and 8, while pixel 1 at half alpha is not counted, giving 2 Left.
		Game(before: Pictures(k => new[] { (0, 1f), (1, 0.5f), (80, 1f) }));
		Assert.Equal("2 Left", g.scoreCounter.text);
		Assert.Equal(new[] { 8, 72 }, Enumerable.Range(0, 81).Where(i => Cells[i].color == new Color(0.2f, 0.2f, 0.2f, 0)));
	}

	[Fact]
	public void SlowPowerFreezesTheBlocksForTenSeconds()
	{
		// With seed 2 a power appears within 60 launches, between 30 s and 62 s of game time.
		Game(seed: 2);
		LaunchUntil(() => Find("power(Clone)"));
		Assert.InRange(Time.time, 30, 62);
		// The short wait lets the pickup take effect before the checks.
		Do("point power(Clone) enter", "wait 0.05");
		Assert.Null(Find("power(Clone)"));
		Assert.True(g.Snow.activeSelf);
		Assert.All(Engine.Objects.Where(o => o.name == "kcube(Clone)"), b => Assert.False(b.GetComponent<Rigidbody2D>().simulated));
		Do("wait 10");
		Assert.False(g.Snow.activeSelf || g.powerS);
	}

	[Fact]
	public void BonusPowerPaysAFlatHundredInBlackOnWhite()
	{
		// Seed 5 gives the bonus power.
		Game(seed: 5);
		LaunchUntil(() => Find("power(Clone)"));
		Do("point power(Clone) enter", "wait 0.05");
		Assert.True(g.BG.color == Color.white && g.ColorMUI.color == Color.black && g.color3UI.GetComponent<Image>().color == Color.black);
		Assert.EndsWith("sound: bgMBonus", Out.Split('\n').Where(l => l.StartsWith("sound: bgM")).Last().Trim());
		float score = g.oscore;
		Launch();
		// Under the bonus, a launch adds exactly 100.
		Assert.Equal(score + 100, g.oscore);
		Do("wait 10");
		Assert.True(g.BG.color == Html("#000") && g.ColorMUI.color != Color.black);
		// Afterwards the indicator again matches a button, so Target stays valid.
		Assert.Equal(g.ColorMUI.color, Buttons[Target - 1].GetComponent<Image>().color);
	}

	[Fact]
	public void LifePowerDrawsTheRefilledHeartsAndRemovesTheHeldBlock()
	{
		Game();
		// A block is held when the life power is tapped after one lost heart.
		Do("wait 6.1", "touch 540 1200", "wait 0.5", "tap powerLife");
		Assert.Equal(3, Program.Hearts(g.heart1UI, g.heart2UI, g.heart3UI));
		Assert.Equal(0, Program.Blocks());
	}

	[Fact]
	public void PauseStopsAndResumesTime()
	{
		Game();
		Do("tap PauseGame", "wait 1");
		Assert.Equal(0, Time.timeScale);
		float left = g.sl.value;
		Do("wait 1");
		// The slider holds still while paused.
		Assert.Equal(left, g.sl.value);
		Do("tap PauseGame", "wait 1");
		Assert.True(Time.timeScale == 1 && g.sl.value < left - 0.9f);
	}

	[Fact]
	public void BlocksFlyOnUntilTheirTimeAndAHeldBlockCrashes()
	{
		Game();
		// The second touch just after a full launch makes the new held block crash, leaving a
		// single block in play.
		Do("tap Cb" + Target, "touch 540 1200", "wait 1.2", "lift", "touch 540 1200", "wait 0.1");
		Assert.Contains("vibrate(200)", Out);
		Assert.Contains("sound: destroyS", Out);
		Assert.NotNull(Find("destroyFx(Clone)"));
		Assert.Equal(1, Program.Blocks());
		Do("lift", "wait 0.5");
		GameObject first = Find("kcube(Clone)");
		Assert.Equal(2, first.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
		var launched = new List<GameObject> { first };
		// Launches until the first block no longer tests true.
		while (first)
		{
			Launch();
			launched.Add(Engine.Objects.Last(o => o.name == "kcube(Clone)"));
		}
		Assert.Equal(3 + launched.Count(b => b), g.cubeCount);
	}

	[Fact]
	public void LeaderboardSignsInAndTakesTheFinalScore()
	{
		Game();
		Do("tap OnShowLeaderBoard");
		Assert.Contains("Google Play Sign-In Success!", Out);
		Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER: no scores", Out);
		Launch();
		Do("wait 18", "tap OnShowLeaderBoard");
		Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER: Player 19", Out);
	}

	[Fact]
	public void MenuButtonMusicAndThemes()
	{
		Game();
		Image icon = Find("menuButton").GetComponent<Image>();
		// Down and exit set the icon to white, enter to the background colour, and up after enter
		// back to white.
		Do("point menuButton down");
		Assert.Equal(Color.white, icon.color);
		Do("point menuButton enter");
		Assert.Equal(g.BG.color, icon.color);
		Do("point menuButton exit");
		Assert.Equal(Color.white, icon.color);
		Do("point menuButton enter", "point menuButton up");
		Assert.Equal(Color.white, icon.color);

		Do("wait 11");
		Assert.Equal(3, Lines("sound: bgMNormal"));

		ThemeDecider theme = Find("themeDecider").GetComponent<ThemeDecider>();
		// The theme's three colours make up colorTheme in order.
		Assert.Equal(new[] { theme.color1, theme.color2, theme.color3 }, theme.colorTheme);
	}
}
