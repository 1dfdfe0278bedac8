// Helpers: ranges (also reversed), fields set from the server's text, times and transform paths.
using UnityEngine;
using Xunit;

/// <summary>
/// Unit checks of Helpers. PercentInRange clamps and works on falling ranges. SetField parses text
/// into the field's type. FloatToTimeString formats minutes and seconds. GetFullName builds a path
/// below a given root.
/// </summary>
public class HelpersTests
{
	[Fact]
	public void PercentInRangeClampsAndReverses()
	{
		// (17.5 - 5) / (30 - 5) = 12.5 / 25 = 0.5; values outside 5 to 30 clamp to 0 or 1.
		Assert.Equal(0.5f, Helpers.PercentInRange(17.5f, 5, 30), 4);
		Assert.Equal(0, Helpers.PercentInRange(2, 5, 30));
		Assert.Equal(1, Helpers.PercentInRange(40, 5, 30));
		// Reversed: Jetpack's PercentInRange(speed, 16, 1).
		Assert.Equal(0.8f, Helpers.PercentInRange(4, 16, 1), 4);
		Assert.Equal(1, Helpers.PercentInRange(0, 16, 1));
		Assert.Equal(0, Helpers.PercentInRange(20, 16, 1));
	}

	[Fact]
	public void SetFieldReadsTheTextInTheFieldsType()
	{
		var info = new MissionInfo("11");
		Helpers.SetField(info, "name", "Ring Run");
		Helpers.SetField(info, "goalNormal", "2000");
		Helpers.SetField(info, "maxTime", "60.5");
		// An unknown field name is passed over without throwing and changes nothing.
		Helpers.SetField(info, "noSuchField", "1");
		Assert.Equal("Ring Run", info.name);
		Assert.Equal(2000, info.goalNormal);
		Assert.Equal(60.5f, info.maxTime);
	}

	[Fact]
	public void FloatToTimeStringGivesMinutesSecondsHundredths()
	{
		Assert.Equal("0:00.00", Helpers.FloatToTimeString(0));
		Assert.Equal("1:05.30", Helpers.FloatToTimeString(65.3f));
		// 59.999 rounds to hundredths as 60.00, which carries into a full minute.
		Assert.Equal("1:00.00", Helpers.FloatToTimeString(59.999f));
		// A failed run's time of -1.
		Assert.Equal("-0:01.00", Helpers.FloatToTimeString(-1));
	}

	[Fact]
	public void GetFullNameIsThePathBelowRoot()
	{
		EngineHost.Reset();
		var root = new GameObject("Bronto").transform;
		var arm = new GameObject("Arm").transform;
		arm.parent = root;
		var hand = new GameObject("Hand").transform;
		hand.parent = arm;
		// The root's own name is left out of the path.
		Assert.Equal("Arm/Hand", Helpers.GetFullName(hand, root));
		Assert.Equal("Arm", Helpers.GetFullName(arm, root));
	}
}
