/*
 * Walks the pause, result, menu, gallery, sound and quit screens through host commands. Checks
 * what they show, which sounds and adverts play, and what a later launch keeps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void pauseFreezesTheRoundAndItsButtonsResumeRestartOrExit()
	{
		Play.launch();
		Play.run("click PlayAgain");
		Play.turnTo(0, 0);
		// Solving the first picture and waiting puts the second picture in play before the pause.
		Play.run("wait 3.5", "wait 1.2");
		string screen = Play.run("click PauseBtn");
		Assert.Contains("PausePanel [PausePanelShow]", screen);
		Assert.Contains("HowToPlay [HowToPlayShow]", screen);
		Transform bgTile = Object.FindObjectOfType<BGTile>().transform;
		Vector3 bgAngles = bgTile.localEulerAngles;
		float rotationY = Play.game.rotationY;
		BonusText bonus = Object.FindObjectOfType<BonusText>();
		int score = bonus.getScore();
		// While paused, waiting and dragging leave the bonus, the background tile and the rotation
		// untouched.
		Play.run("wait 1", "drag 10 10", "wait 1");
		Assert.Equal(score, bonus.getScore());
		Assert.Equal(bgAngles, bgTile.localEulerAngles);
		Assert.Equal(rotationY, Play.game.rotationY);
		Play.run("click ContinueGameBtn", "wait 1");
		// After resuming, the bonus drops again.
		Assert.True(bonus.getScore() < score);
		screen = Play.run("click PauseBtn", "click RestartGameBtn", "wait 1.5");
		Assert.Contains("Text: 1 / 10", screen);
		Assert.Contains("ScoreText: 0", screen);
		// Exiting to the menu hides the pause button, and the picture counter is gone.
		screen = Play.run("click PauseBtn", "click ExitToMenu", "wait 2");
		Assert.Contains("Menu [MenuShow]", screen);
		Assert.Contains("PauseBtnContainer [PauseBtnInvisible]", screen);
		Assert.DoesNotContain("Text: 1 / 10", screen);
	}

	[Fact]
	public void theResultScreenLeadsToTheMenuOrANewRoundThroughAnAdvertEverySecondAttempt()
	{
		Play.launch();
		// Starting and finishing the first round shows no advert.
		Assert.DoesNotContain("advert", Play.playRound());
		string screen = Play.run("click ToMenu");
		// Leaving the result screen for the menu brings the rewarded video. The menu's PlayAgain
		// in the next round brings none, and leaving the next result screen by PlayAgain brings it
		// again.
		Assert.Contains("advert: rewardedVideo", screen);
		Assert.Contains("Menu [MenuShow]", screen);
		Assert.DoesNotContain("advert", Play.run("wait 1"));
		Assert.DoesNotContain("advert", Play.playRound());
		screen = Play.run("click PlayAgain");
		Assert.Contains("advert: rewardedVideo", screen);
		Assert.Contains("Text: 1 / 10", screen);
	}

	[Fact]
	public void highscoreShowsTheLeaderboardWithTheRoundsScore()
	{
		Play.launch();
		// Before any round nothing has been reported, so no leaderboard line shows.
		Assert.DoesNotContain("leaderboard", Play.run("click Highscore"));
		Play.playRound();
		Assert.Contains("leaderboard com.example.pixelplanet.leaderboard: " + Session.score, Play.run("click Highscore"));
	}

	[Fact]
	public void theResultScreenOpensTheGallery()
	{
		Play.launch();
		Play.playRound();
		string screen = Play.run("click ImageLib");
		// A full round finds all ten pictures.
		Assert.Contains("ProgressText: 100% found", screen);
		Assert.Contains("Result [ResultHide]", screen);
		Play.run("wait 1");
		// A second after the hide starts, the Result object is gone.
		Assert.Null(GameObject.Find("Result"));
	}

	[Fact]
	public void theGalleryLightsThePicturesFoundAndBackLeavesIt()
	{
		Play.launch();
		// Starting a round marks its first picture found, so one of ten shows lit. The other nine
		// are dimmed to black at alpha 0.2.
		Play.run("click PlayAgain", "click PauseBtn", "click ExitToMenu", "wait 2");
		string screen = Play.run("click ImageLib");
		Assert.Contains("ProgressText: 10% found", screen);
		Material[] materials = Object.FindObjectsOfType<Renderer>().Where(r => r.name == "LibraryImage").Select(r => r.material).ToArray();
		Assert.Equal(10, materials.Length);
		Assert.Equal(9, materials.Count(m => m.color.Equals(new Color(0, 0, 0, 0.2f))));
		screen = Play.run("click Back", "wait 1");
		Assert.Contains("Menu [MenuShow]", screen);
		Assert.Null(GameObject.Find("ProgressText"));
	}

	[Fact]
	public void soundButtonSilencesEverySourceAndTurnsThemBack()
	{
		Play.launch();
		string screen = Play.run("click SoundBtn");
		Assert.Contains("SoundBtn: sound off", screen);
		Assert.Contains("music: menuSound volume 0", screen);
		Assert.All(Object.FindObjectsOfType<AudioSource>(), s => Assert.Equal(0, s.volume));
		// With every volume at 0, PlayOneShot puts no sound line on the screen.
		Assert.DoesNotContain("sound: tap", Play.run("click HowToPlay"));
		screen = Play.run("click SoundBtn");
		Assert.Contains("SoundBtn: sound on", screen);
		Assert.All(Object.FindObjectsOfType<AudioSource>(), s => Assert.Equal(1, s.volume));
	}

	[Fact]
	public void howToPlayHidesAndShowsOnClick()
	{
		Play.launch();
		Assert.Contains("HowToPlay [HowToPlayHide]", Play.run("click HowToPlay"));
		Assert.Contains("HowToPlay [HowToPlayShow]", Play.run("click HowToPlay"));
	}

	[Fact]
	public void escapeQuitsFromTheMenuOnly()
	{
		Play.launch();
		// During a round, Escape does nothing. Only from the menu does it quit, and the screen
		// then ends with quit.
		Play.run("click PlayAgain", "wait 1", "key Escape");
		Assert.False(Engine.quit);
		Play.run("click PauseBtn", "click ExitToMenu", "wait 2");
		Assert.EndsWith("quit", Play.run("key Escape"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void theNextLaunchKeepsTheHighscoreAndThePicturesFound()
	{
		// Reusing one data folder carries the save file into the second launch.
		string folder = Play.newFolder();
		Play.launch(folder);
		Play.playRound();
		int best = Session.score;
		Play.launch(folder);
		Assert.Equal(best, Session.highscore);
		Assert.Contains("ProgressText: 100% found", Play.run("click ImageLib"));
		Play.run("click Back", "wait 1");
		// Waiting a second before each solve costs bonus, so this round scores below the best and
		// shows no new highscore.
		string screen = Play.playRound(1);
		Assert.Contains("ScoreText: " + Session.score, screen);
		Assert.True(Session.score < best);
		Assert.DoesNotContain("NewHighscore", screen);
	}
}
