/*
 * Plays the tutorial scene through the same host commands and follows its five steps. Step is the
 * 1-based number of the first active step panel, or 0 when none is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TutorialTests : Play
{
	tutorial t;

	GameObject[] Steps => new[] { t.step1.gameObject, t.step2.gameObject, t.step3.gameObject, t.step4.gameObject, t.step5.gameObject };

	int Step => System.Array.FindIndex(Steps, s => s.activeSelf) + 1;

	int HeartsShown => Program.Hearts(t.heart1UI, t.heart2UI, t.heart3UI);

	void Tutorial() => t = Start(true).GetComponent<tutorial>();

	[Fact]
	public void OneMatchedDropAStepUntilDone()
	{
		Tutorial();
		// Launches with no colour picked or with Cb1 leave step 1 showing; tapping Cb3 advances
		// it.
		Do("touch 540 1200", "wait 1.2", "lift", "tap Cb1", "touch 540 1200", "wait 1.2", "lift");
		Assert.Equal(1, Step);
		Do("tap Cb3");
		Assert.Equal(2, Step);
		// Presses that begin outside the play area are not held.
		Do("touch 540 200", "wait 1.2", "lift", "press 540 200", "press 540 1200", "wait 1.2", "release");
		Assert.DoesNotContain("Exception", Out);
		// From here each matched drop advances one step, while a wrong colour prints a hint and
		// stays.
		Drop(3);
		Assert.Equal(3, Step);
		Assert.Equal(Html("#f44336"), t.ColorMUI.color);
		Drop(1);
		Assert.Contains("match the buttons!", Out);
		Assert.Equal(3, Step);
		Drop(2);
		Assert.Equal(4, Step);
		Drop(4);
		Assert.Equal(5, Step);
		Assert.True(t.doneButton.activeSelf);
		Do("tap donePressed");
		Assert.Contains("Tutorial Available in Game Menu!", Out);
		Assert.Equal(0, PlayerPrefs.GetInt("firstRun", 1));
		Assert.Equal("MainMenu", SceneManager.loadedScene);
		// Loading the menu destroyed the controller, so it tests false.
		Assert.False(t);
	}

	[Fact]
	public void StepFourCountdownCostsHeartsAndRefillsThemAtZero()
	{
		Tutorial();
		Do("tap Cb3");
		Drop(3);
		Drop(2);
		// Each lapse costs a heart; at zero the hearts refill to three and no block is left.
		Do("wait 5.1");
		Assert.Equal(2, HeartsShown);
		Do("wait 8");
		Assert.Equal(1, HeartsShown);
		Do("wait 8");
		Assert.Equal(3, HeartsShown);
		Assert.Equal(0, t.cubeCount);
	}

	[Fact]
	public void HeldBlockThatHitsALaunchedOneVibrates()
	{
		Tutorial();
		Do("tap Cb3", "touch 540 1200", "wait 1.2", "lift", "touch 540 1200", "wait 0.1");
		Assert.Contains("vibrate(400)", Out);
	}
}
