/*
 * Drives whole launches and rounds through the host's text commands, then checks the screen text,
 * the game's step, the tiles and the save file. Each test begins with Play.launch, so statics and
 * the data folder are fresh.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
	[Fact]
	public void launchShowsTheMenuWithHiddenTiles()
	{
		string screen = Play.launch();
		Assert.Contains("NameLabel: Pixel Planet", screen);
		Assert.Contains("PlayAgain: start game", screen);
		Assert.Contains("Highscore: show highscores", screen);
		Assert.Contains("ImageLib: image library", screen);
		Assert.Contains("SoundBtn: sound on", screen);
		Assert.Contains("HowToPlay [HowToPlayShow]", screen);
		Assert.Contains("music: menuSound volume 1", screen);
		// At launch, before any round, all 256 tiles are hidden.
		Assert.True(Session.getTiles().Cast<Tile>().All(t => t.isHidden));
		Assert.Equal(256, Session.getTiles().Length);
		Play.run("wait 1");
		// After a second, the background colour has moved off plain white.
		Assert.NotEqual(new Color(1, 1, 1, 1), GameObject.Find("BGColor").GetComponent<Renderer>().material.color);
	}

	[Fact]
	public void launchUnderChineseShowsChineseTexts()
	{
		// The culture passed to launch chooses the language of the texts.
		string screen = Play.launch(null, "zh-CN");
		Assert.Contains("NameLabel: 像素星球", screen);
		Assert.Contains("PlayAgain: 开始游戏", screen);
		Assert.Contains("SoundBtn: 音效开", screen);
	}

	[Fact]
	public void playAgainStartsARoundThatSpinsInAndCountsDown()
	{
		Play.launch();
		string screen = Play.run("click PlayAgain");
		Assert.Contains("Text: 1 / 10", screen);
		Assert.Contains("ScoreText: 0", screen);
		Assert.Contains("BonusText: 10000", screen);
		Assert.Contains("music: gameSound volume 1", screen);
		Assert.Contains("PauseBtnContainer [PauseBtnShow]", screen);
		// Straight after the click the cloud is still spinning in, so the step is ShowTile. After
		// 1.1 s it is Action, and the bonus has started to drop below 10000.
		Assert.Equal(GameController.STEP.ShowTile, Play.game.step);
		screen = Play.run("wait 1.1");
		Assert.Equal(GameController.STEP.Action, Play.game.step);
		Assert.DoesNotContain("BonusText: 10000", screen);
	}

	[Fact]
	public void solvingAPictureAddsTheBonusAndBringsTheNext()
	{
		Play.launch();
		Play.run("click PlayAgain");
		// turnTo waits out the spin-in, then drags each angle back to 0 (one drag unit is 3
		// degrees) and waits 0.5 s for the solve.
		string screen = Play.turnTo(0, 0);
		Assert.NotEqual(Vector3.zero, GameObject.Find("BGController").transform.eulerAngles);
		Assert.Contains("sound: success", screen);
		Assert.Contains("BonusText [BonusPopUp]", screen);
		Assert.Contains("rotation: 0.0 0.0", screen);
		// The bonus is read when the picture is solved. After 3.5 s it has been added to the score
		// and picture 2 is up.
		int bonus = Object.FindObjectOfType<BonusText>().getScore();
		screen = Play.run("wait 3.5");
		Assert.Contains("ScoreText: " + bonus, screen);
		Assert.Contains("Text: 2 / 10", screen);
	}

	[Fact]
	public void theHintFlagFollowsOnTheFirstPictureOnly()
	{
		Play.launch();
		Play.run("click PlayAgain", "wait 1.2", "drag 5 5");
		// On the first picture the drag moves Flag2 off x 100. On the second picture it stays
		// there.
		Assert.NotEqual(100, GameObject.Find("Flag2").transform.position.x);
		Play.turnTo(0, 0);
		Play.run("wait 3.5", "wait 1.2");
		Assert.Equal(100, GameObject.Find("Flag2").transform.position.x);
	}

	[Fact]
	public void aBonusThatRunsOutSkipsThePicture()
	{
		Play.launch();
		// After 159 s the first picture is still up. Three seconds later picture 2 shows and
		// nothing has been scored.
		string screen = Play.run("click PlayAgain", "wait 159");
		Assert.Contains("Text: 1 / 10", screen);
		screen = Play.run("wait 3");
		Assert.Contains("Text: 2 / 10", screen);
		Assert.Contains("ScoreText: 0", screen);
	}

	[Fact]
	public void theTenthPictureEndsTheRoundAndSavesIt()
	{
		Play.launch();
		string screen = Play.playRound();
		Assert.Contains("ScoreLabel: score", screen);
		Assert.Contains("ScoreText: " + Session.score, screen);
		Assert.Contains("NewHighscore: newHighscore", screen);
		Assert.Contains("sound: gameOver", screen);
		Assert.Contains("music: menuSound volume 1", screen);
		Assert.Contains("Result [ResultShow]", screen);
		string saved = File.ReadAllText(Session.RECORD_FILE_PATH);
		// The best score is saved as an s element, and each of the ten pictures as one i element.
		// Splitting on the marker gives one more piece than there are matches.
		Assert.Contains("<s v=\"" + Session.score + "\" />", saved);
		Assert.Equal(10, saved.Split("<i n=").Length - 1);
		// A total above 90000 means ten quick solves average over 9000 each.
		Assert.True(Session.score > 90000);
	}
}
