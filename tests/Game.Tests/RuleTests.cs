/*
 * Unit checks of the angle helpers and the language lookup, plus rule checks on a launched game:
 * bonus warnings and decay, the solve angle, finger turning, score counting and the save file.
 */
using System.Globalization;
using Xunit;

public class NumberUtilTests
{
	[Fact]
	public void anglesWrapIntoTheRange()
	{
		// 370 wraps to 10 in [0, 360), -10 to 350, and 190 to -170 in [-180, 180). 725 is already
		// inside [0, 1000) and stays.
		Assert.Equal(10, NumberUtil.corverAngleBetween(370, 0, 360));
		Assert.Equal(350, NumberUtil.corverAngleBetween(-10, 0, 360));
		Assert.Equal(-170, NumberUtil.corverAngleBetween(190, -180, 180));
		Assert.Equal(725, NumberUtil.corverAngleBetween(725, 0, 1000));
	}

	[Fact]
	public void stepsTowardTheTargetTheShortWayAcrossTheWrap()
	{
		Assert.Equal(15, NumberUtil.getCloseToTargetAngle(10, 50, 5));
		// From 170 to -170 the short way runs up through 180, so a step of 5 gives 175. The
		// reverse case gives -175.
		Assert.Equal(175, NumberUtil.getCloseToTargetAngle(170, -170, 5));
		Assert.Equal(-175, NumberUtil.getCloseToTargetAngle(-170, 170, 5));
		// The target -175 is 15 degrees away, less than the step of 20, so the result stops on the
		// target.
		Assert.Equal(-175, NumberUtil.getCloseToTargetAngle(170, -175, 20));
		Assert.Equal(20, NumberUtil.distanceAngleBetween(170, -170));
		Assert.Equal(20, NumberUtil.distanceAngleBetween(10, 350));
	}
}

public class LanguageTests
{
	[Fact]
	public void looksUpTheSystemLanguageAndGivesErrorForAnUnknownKey()
	{
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		// init runs once. Changing the culture afterwards still switches the lookup, so getStr
		// reads the current culture on each call.
		Language.init();
		Assert.Equal("start game", Language.getStr("startGame"));
		Assert.Equal("error", Language.getStr("noSuchKey"));
		CultureInfo.CurrentCulture = new CultureInfo("zh-CN");
		Assert.Equal("开始游戏", Language.getStr("startGame"));
		Assert.Equal("error", Language.getStr("noSuchKey"));
	}
}

public class RoundRuleTests
{
	[Fact]
	public void bonusWarnsOnEachThousandBelow9000AndEachHundredBelow1000()
	{
		Play.launch();
		BonusText bonus = UnityEngine.Object.FindObjectOfType<BonusText>();
		UnityEngine.Animator animator = bonus.GetComponent<UnityEngine.Animator>();
		bonus.setState(BonusText.State.Normal);
		// Each pair is a new score and whether it warns. 9001 to 8999 crosses 9000 and warns, and
		// 8999 to 8500 stays in one thousand. 8500 to 1004 crosses thousands and warns. 1004 to
		// 996 crosses 1000 and warns, and 996 to 950 stays in one hundred.
		foreach(int[] step in new[]{ new[]{10000, 0}, new[]{9001, 0}, new[]{8999, 1}, new[]{8500, 0}, new[]{1004, 1}, new[]{996, 1}, new[]{950, 0} }){
			// Resetting to BonusNormal first means each check sees only that setScore's effect.
			animator.Play("BonusNormal");
			bonus.setScore(step[0]);
			Assert.Equal(step[1] == 1 ? "BonusWarning" : "BonusNormal", animator.state);
		}
		// A negative score is clamped to 0.
		bonus.setScore(-5);
		Assert.Equal(0, bonus.getScore());
	}

	[Fact]
	public void bonusDropsSlowerEveryFifteenSeconds()
	{
		Play.launch();
		BonusText bonus = UnityEngine.Object.FindObjectOfType<BonusText>();
		bonus.setState(BonusText.State.Normal);
		// A score this high keeps the bonus from running out over the minute of waits.
		bonus.setScore(100000);
		bonus.startReduce();
		// Each 0.02 s wait drops the bonus by 4, then 3, 2 and 1 after each further 15 s.
		foreach(int drop in new[]{ 4, 3, 2, 1 }){
			int before = bonus.getScore();
			Play.run("wait 0.02");
			Assert.Equal(drop, before - bonus.getScore());
			Play.run("wait 15");
		}
		int last = bonus.getScore();
		Play.run("wait 0.04");
		// At the slowest stage, a 0.04 s wait still drops it by only 1.
		Assert.Equal(1, last - bonus.getScore());
	}

	[Fact]
	public void aPictureIsSolvedWithin19DegreesOfZeroAcrossTheWrap()
	{
		Play.launch();
		Play.run("click PlayAgain");
		Play.turnTo(1.5f, 200);
		// Traced: a drag of -52.5 turns rotationY by +157.5, from 200 to 357.5, which is 2.5 short
		// of 360 and still unsolved.
		Play.run("drag -52.5 0", "wait 0.5");
		Assert.Equal(GameController.STEP.Action, Play.game.step);
		Assert.Equal(357.5f, Play.game.rotationY, 0.1f);
		// A further -1/3 drag adds 1 degree, reaching 358.5, and the picture counts as solved
		// across the 360-to-0 wrap.
		string screen = Play.run("drag -0.3333 0", "wait 0.5");
		Assert.Equal(GameController.STEP.AddScore, Play.game.step);
		Assert.Contains("sound: success", screen);
	}

	[Fact]
	public void aFingerTurnsTheCloudByThreeDegreesASixteenthOfTheScreenHeightPer2048()
	{
		Play.launch();
		Play.run("click PlayAgain", "wait 1.2");
		float rotationY = Play.game.rotationY;
		Play.run("touch 16 0", "wait 1");
		// touch 16 0 turns rotationY by -3. The expected value is wrapped into [0, 360) as the
		// game wraps it.
		Assert.Equal(NumberUtil.corverAngleBetween(rotationY - 3, 0, 360), Play.game.rotationY, 0.01f);
	}

	[Fact]
	public void scoreCountsUpAndDownBy211AStepAndStopsOnTheTarget()
	{
		Play.launch();
		ScoreContainer score = UnityEngine.Object.FindObjectOfType<ScoreContainer>();
		score.setScore(1000);
		// From 0 toward 1000, one 0.02 s step shows 211. It then stops on 1000 rather than passing
		// it. Counting down gives 1000 - 211 = 789.
		Assert.Contains("ScoreText: 211", Play.run("wait 0.02"));
		Assert.Contains("ScoreText: 1000", Play.run("wait 0.08"));
		score.setScore(0);
		Assert.Contains("ScoreText: 789", Play.run("wait 0.02"));
		Assert.Contains("ScoreText: 0", Play.run("wait 0.08"));
	}

	[Fact]
	public void theSaveFileKeepsTheBestScoreAndEachPictureOnce()
	{
		Play.launch();
		Session.score = 500;
		// 500 beats the starting highscore, but the same score again is not new.
		Assert.True(Session.isNewHighscore);
		Session.score = 500;
		Assert.False(Session.isNewHighscore);
		Session.foundImage("icon010001");
		Session.foundImage("icon010001");
		Session.save();
		string saved = System.IO.File.ReadAllText(Session.RECORD_FILE_PATH);
		Assert.Contains("<s v=\"500\" />", saved);
		// A picture found twice is saved once: two pieces means one match.
		Assert.Equal(2, saved.Split("<i n=\"icon010001\"").Length);
		// Clearing initialized and highscore makes init reload them from the saved file.
		Session.initialized = false;
		Session.highscore = 0;
		Session.init();
		Assert.Equal(500, Session.highscore);
		Assert.True(Session.imageDic.ContainsKey("icon010001"));
	}
}
