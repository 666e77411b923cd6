/*
 * Checks the helpers in Util and FlagsHelper against fixed inputs: colours after a round trip
 * through their text form, points on and beyond a rectangle's edges, and flags set and cleared on
 * a small local enum.
 */
using ParkingGame;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	public class UtilTests
	{
		[Fact]
		public void ColourSurvivesTheStringFormAndBadTextGivesWhite()
		{
			Color c = Util.ColorFromString(Util.ColorToString(new Color(0.25f, 0.5f, 0.75f)));
			Assert.Equal(new Color(0.25f, 0.5f, 0.75f), c);
			// A single number, or three parts that are not numbers, must both give white.
			Assert.Equal(Color.white, Util.ColorFromString("0.1"));
			Assert.Equal(Color.white, Util.ColorFromString("a" + Util.separator + "b" + Util.separator + "c"));
		}

		[Fact]
		public void RectContainsItsEdgesAndAnInvertedAxisAcceptsAnyValue()
		{
			Rect rect = new Rect(0f, 0f, 10f, 10f);
			// A point on the right edge counts as inside, but one 0.1 past it does not.
			Assert.True(Util.Contains(rect, new Vector2(10f, 0f)));
			Assert.False(Util.Contains(rect, new Vector2(10.1f, 5f)));
			// MinMaxRect with xMin above xMax gives an inverted x range; the test expects any x to
			// pass there, while y is still checked.
			Rect inverted = Rect.MinMaxRect(10f, 0f, 0f, 10f);
			Assert.True(Util.Contains(inverted, new Vector2(100f, 5f)));
			Assert.False(Util.Contains(inverted, new Vector2(100f, 11f)));
		}
	}

	public class FlagsHelperTests
	{
		[System.Flags] enum Sides { None = 0, Left = 1, Right = 2, Back = 4 }

		[Fact]
		public void SetUnsetAndTestFlags()
		{
			Sides s = Sides.None;
			FlagsHelper.Set(ref s, Sides.Left);
			FlagsHelper.Set(ref s, Sides.Back);
			// Only Left and Back are set, yet this is expected to be true, so IsSet passes when
			// any of the given flags is set.
			Assert.True(s.IsSet(Sides.Left | Sides.Right));
			FlagsHelper.Unset(ref s, Sides.Left);
			Assert.Equal(Sides.Back, s);
			// None is zero and must test false even though Back is set.
			Assert.False(s.IsSet(Sides.None));
		}
	}
}
