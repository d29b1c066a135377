using System.Globalization;
using Xunit;

public class NumberUtilTests
{
	[Fact]
	public void anglesWrapIntoTheRange()
	{
		Assert.Equal(10, NumberUtil.corverAngleBetween(370, 0, 360));
		Assert.Equal(350, NumberUtil.corverAngleBetween(-10, 0, 360));
		Assert.Equal(-170, NumberUtil.corverAngleBetween(190, -180, 180));
		Assert.Equal(725, NumberUtil.corverAngleBetween(725, 0, 1000));
	}

	[Fact]
	public void stepsTowardTheTargetTheShortWayAcrossTheWrap()
	{
		Assert.Equal(15, NumberUtil.getCloseToTargetAngle(10, 50, 5));
		Assert.Equal(175, NumberUtil.getCloseToTargetAngle(170, -170, 5));
		Assert.Equal(-175, NumberUtil.getCloseToTargetAngle(-170, 170, 5));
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
		Language.init();
		Assert.Equal("start game", Language.getStr("startGame"));
		Assert.Equal("error", Language.getStr("noSuchKey"));
		CultureInfo.CurrentCulture = new CultureInfo("zh-CN");
		Assert.Equal("开始游戏", Language.getStr("startGame"));
		Assert.Equal("error", Language.getStr("noSuchKey"));
	}
}
