/*
 * Plays the game through Host.Frame, one input line per frame, and checks the console text each
 * frame prints. Play points Console output at a fresh StringWriter, so it returns only the text of
 * its own frames. Every test begins on a freshly loaded main menu. The highscore server starts
 * once, so its stored entries carry over between tests.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests {
	static GameTests () { HighscoreServer.Start (8765); }

	/// <summary>
	/// The empty frame sends Start at level 0, which makes Score zero its time and deaths.
	/// </summary>
	public GameTests () { Host.Load (0); Play (""); }

	static string Play (params string[] lines) {
		var screen = new StringWriter ();
		Console.SetOut (screen);
		foreach (var line in lines)
			Host.Frame (line);
		return screen.ToString ();
	}

	/// <summary>
	/// The resulting time is 2.015625: the Start Game frame runs at level 0 and counts nothing, the
	/// wait adds 2, and the frame of the hit adds 1/64.
	/// </summary>
	static string Die () => Play ("Start Game", "wait 2", "enter player Enemy");

	[Fact]
	public void StartGameShowsRestartButtonThatReloadsTheLevel () {
		Assert.Contains ("--- level 1\n(restart)", Play ("Start Game", ""));
		// Load puts the Menu at index 1, so the same reference means no reload happened.
		var menu = Host.objects [1];
		Play ("mouse 400 300", "");
		Assert.Same (menu, Host.objects [1]);
		Play ("mouse 5 5", "");
		Assert.NotSame (menu, Host.objects [1]);
	}

	[Fact]
	public void HighscoreListsTheServersScoresAndBackReturns () {
		new WWW ("highscore.example/query.php?action=set&username=Ann&score=12.5&death=3");
		Assert.Contains ("Ann\n12.5\n3\n<Back>", Play ("Highscore", "", ""));
		Assert.Contains ("== Main Menu ==", Play ("Back", ""));
	}

	[Fact]
	public void CreditsShowTwoScreensAndBackReturns () {
		Assert.Contains ("(credits)", Play ("Credits", ""));
		Assert.DoesNotContain ("<Back>", Play (""));
		Assert.Contains ("(thanks)\n<Back>", Play ("key", ""));
		Assert.Contains ("== Main Menu ==", Play ("Back", ""));
	}

	[Fact]
	public void ExitOnTheMainMenuQuits () {
		Play ("Exit");
		Assert.True (Application.quit);
	}

	[Fact]
	public void GameOverShowsTimeAndRetriesAndRetryCountsUntilANewRun () {
		Play ("wait 5");
		var screen = Die ();
		Assert.Contains ("Your time: 2.015625\nRetries: 0", screen);
		Assert.DoesNotContain ("GUI Error", screen);
		// The shown time stays frozen because getScore returns savedTime while Score keeps
		// counting.
		Assert.Contains ("Your time: 2.015625", Play ("wait 1"));
		Assert.Contains ("--- level 1\n(restart)", Play ("Retry", ""));
		Assert.Contains ("Retries: 1", Play ("enter player Enemy"));
		Assert.Contains ("== Main Menu ==", Play ("Exit", ""));
		// Back on the menu, the new Score's Start at level 0 zeroes deaths, so Retries is 0 again.
		Assert.Contains ("Your time: 2.015625\nRetries: 0", Die ());
	}

	[Fact]
	public void SubmitNeedsANameThenSendsItToTheHighscores () {
		Die ();
		Assert.Contains ("You must enter a name!", Play ("Submit"));
		var screen = Play ("type Bo &Co", "Submit", "", "");
		Assert.Contains ("Your name: \nBo &Co\n", screen);
		Assert.DoesNotContain ("<Retry>", screen.Substring (screen.LastIndexOf ("---")));
		Assert.Contains ("Bo &Co\n2.015625\n0\n", Play ("Exit", "Highscore", "", ""));
	}

	[Fact]
	public void LevelCompleteShowsEachMessageUpToLevelFiveThenExitOpensGameOver () {
		Play ("Start Game", "");
		for (int level = 1; level < 5; level++) {
			Assert.Contains ("== Level Complete ==\nLevel " + level + " cleared!\n<Exit>\n<Next Level>", Play ("enter exit Player"));
			Assert.Contains ("--- level " + (level + 1) + "\n(restart)", Play ("Next Level", ""));
		}
		var screen = Play ("enter exit Player");
		Assert.Contains ("Level 5 cleared!\n<Exit>", screen);
		Assert.DoesNotContain ("Next Level", screen);
		Assert.Contains ("== Game Over ==", Play ("Exit", ""));
	}

	[Fact]
	public void SpawnerSpawnsOnceEveryThreeSeconds () {
		Play ("Start Game", "");
		for (int i = 0; i < 3; i++) {
			Assert.Contains ("Instantiate trap at 5, 1, 0", Play ("wait 0.2", "enter spawner Player"));
			Assert.DoesNotContain ("Instantiate", Play ("wait 2.8", "enter spawner Player"));
		}
	}

	[Fact]
	public void TriggersAnswerOnlyTheirTag () {
		Play ("Start Game");
		// Each trigger gets the other object's tag, so neither a trap nor any box may appear.
		var screen = Play ("enter spawner Enemy", "enter exit Enemy", "enter player Player", "");
		Assert.DoesNotContain ("Instantiate", screen);
		Assert.DoesNotContain ("==", screen);
	}
}
