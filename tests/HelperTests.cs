/*
 * Exercises the helpers of the shared AppData singleton: the game clock read from save slots, bit
 * flags and money, text templates, byte and vector conversions, clamping and array utilities,
 * seeded random numbers, parsing and formatting, easing, triangle and rectangle geometry, and
 * isometric projection. Every test gets the same instance from GetInstance, so tests that write
 * into save_ copy the slots they touch first and write them back in a finally block. Later tests
 * read those same arrays. Static helpers are called directly with literal inputs and checked
 * against hand-worked results.
 */
using System;
using Xunit;
using main;
using java.lang;
using java.util;
using bririlin.unity.util;

// The clock, flags and money, and the number, array and geometry helpers.
public class HelperTests
{
	[Fact]
	public void ClockReadsWeekTimeMonthAndQuality()
	{
		AppData ad = AppData.GetInstance();
		// The full copy lets the finally block write back every int slot, whichever ones the
		// asserts changed.
		int[] keep = (int[])ad.save_.ints.Clone();
		try {
			ad.save_.ints[7] = 1;
			ad.save_.ints[8] = 3 * 4 * 3600;
			// Both settings here fit ints[7] * 21600 + ints[8] / 4 seconds. For example, 21600 +
			// 10800 is 32400, hour 9, and further down 64800 + 3600 is 68400, hour 19.
			Assert.Equal(32400, ad.GetTime());
			Assert.Equal(9, ad.GetHour());
			Assert.Equal(0, ad.GetTimezone());
			Assert.False(ad.CheckNight());
			Assert.False(ad.CheckLamp());
			// 19:00 is dusk, yet the lamps are already lit.
			ad.save_.ints[7] = 3;
			ad.save_.ints[8] = 4 * 3600;
			Assert.Equal(19, ad.GetHour());
			Assert.Equal(1, ad.GetTimezone());
			Assert.False(ad.CheckNight());
			Assert.True(ad.CheckLamp());
			// 64800 + 28800 / 4 gives 72000, hour 20, which falls in timezone 2 and counts as
			// night.
			ad.save_.ints[8] = 2 * 4 * 3600;
			Assert.Equal(2, ad.GetTimezone());
			Assert.True(ad.CheckNight());
			// Month 7 is the second month of summer.
			ad.save_.ints[6] = 6;
			// With month slot 6, the season time lies one whole day in: 86400 plus the 72000
			// seconds still set for 20:00. Then 158400 / 3600 gives season hour 44.
			Assert.Equal(86400 + 72000, ad.GetSeasonTime());
			Assert.Equal(44, ad.GetSeasonHour());
			ad.save_.ints[2] = 1;
			Assert.True(ad.IsTimeEffectEnable());
			Assert.Equal(1, ad.GetQualityLevel());
			ad.save_.ints[2] = 0;
			Assert.False(ad.IsTimeEffectEnable());
		} finally {
			Array.Copy(keep, ad.save_.ints, keep.Length);
		}
		// CheckTimeZone(hour, start, end) wraps past midnight when start exceeds end, so 22 and 3
		// both lie inside 20..5. The start hour is included, and a range whose start equals its
		// end holds nothing.
		Assert.True(AppData.CheckTimeZone(22, 20, 5));
		Assert.True(AppData.CheckTimeZone(3, 20, 5));
		Assert.False(AppData.CheckTimeZone(10, 20, 5));
		Assert.False(AppData.CheckTimeZone(5, 5, 5));
		Assert.True(AppData.CheckTimeZone(5, 5, 6));
		// Each frame is 50 ms, so 30 frames make 1500.
		Assert.Equal(1500, ad.FrameToMilliSecond(30));
		Assert.Equal(50, ad.FrameToMilliSecond(1));
	}

	/// <summary>
	/// The flags in slot 11 behave as independent bits: setting 4 and 1 leaves 2 clear, and
	/// clearing 4 keeps 1.
	/// </summary>
	[Fact]
	public void FlagsMoneyAndReports()
	{
		AppData ad = AppData.GetInstance();
		int flags = ad.save_.ints[11];
		long money = ad.save_.lngs[0];
		try {
			ad.save_.ints[11] = 0;
			ad.On(4);
			ad.On(1);
			Assert.True(ad.Check(4));
			Assert.False(ad.Check(2));
			ad.Off(4);
			Assert.False(ad.Check(4));
			Assert.True(ad.Check(1));
			ad.save_.lngs[0] = 100;
			Assert.True(ad.CheckMoney(100));
			Assert.False(ad.CheckMoney(101));
			// A negative balance still passes a check for zero.
			ad.save_.lngs[0] = -5;
			Assert.True(ad.CheckMoney(0));
		} finally {
			ad.save_.ints[11] = flags;
			ad.save_.lngs[0] = money;
		}
		// AddReport adds the same amount to both report tables, [0] and [1], at the given indices.
		// The closing call with -7 undoes this on the shared instance.
		long a = ad.recordReports_[0][1][3];
		long b = ad.recordReports_[1][1][3];
		ad.AddReport(1, 3, 7);
		Assert.Equal(a + 7, ad.recordReports_[0][1][3]);
		Assert.Equal(b + 7, ad.recordReports_[1][1][3]);
		ad.AddReport(1, 3, -7);
	}

	/// <summary>
	/// Replace fills &lt;0&gt; and &lt;1&gt; from the comma-separated arguments in order, and
	/// &lt;name&gt; and &lt;fname&gt; from save strings 0 and 1. A placeholder with no matching
	/// argument, such as &lt;2&gt;, stays as written, and a null argument string leaves every
	/// numbered placeholder untouched.
	/// </summary>
	[Fact]
	public void TextsFillArgumentsNamesAndQueries()
	{
		AppData ad = AppData.GetInstance();
		string name = ad.save_.strs[0];
		string fname = ad.save_.strs[1];
		try {
			ad.save_.strs[0] = "Taro";
			ad.save_.strs[1] = "Hill";
			Assert.Equal("Jiro gives 5 to Taro of Hill, Jiro <2>", ad.Replace("<0> gives <1> to <name> of <fname>, <0> <2>", "Jiro,5"));
			Assert.Equal("Taro <0>", ad.Replace("<name> <0>", null));
		} finally {
			ad.save_.strs[0] = name;
			ad.save_.strs[1] = fname;
		}
		// A null value yields an empty string, not the bare prefix.
		Assert.Equal("x?id=3", AppData.MakeQuery("x?id=", "3"));
		Assert.Equal("", AppData.MakeQuery("x?id=", null));
		Assert.Equal("通信を許可し電波状況\nを確認して下さい", ad.GetHttpErrorText());
		Assert.Equal(1, ad.GetMainBGM());
		Assert.Equal(2, ad.GetNegotiationMax());
	}

	/// <summary>
	/// BooleanToByteArray writes a four-byte big-endian count (0,0,0,3), then one byte per flag.
	/// Passing a length to the reverse call pads with false or cuts short.
	/// </summary>
	[Fact]
	public void ArraysRoundTripThroughBytesAndVectors()
	{
		AppData ad = AppData.GetInstance();
		bool[] flags = { true, false, true };
		byte[] b = ad.BooleanToByteArray(flags);
		Assert.Equal(new byte[] { 0, 0, 0, 3, 1, 0, 1 }, b);
		Assert.Equal(flags, ad.ByteArrayToBoolean(b));
		Assert.Equal(new bool[] { true, false, true, false }, ad.ByteArrayToBoolean(b, 4));
		Assert.Equal(new bool[] { true }, ad.ByteArrayToBoolean(b, 1));
		int[] ints = { -1, 0, 70000 };
		byte[] ib = ad.IntToByteArray(ints);
		// Four bytes of count plus four bytes per int give 16. A longer requested length pads with
		// zeros.
		Assert.Equal(16, ib.Length);
		Assert.Equal(ints, ad.ByteArrayToInt(ib));
		Assert.Equal(new int[] { -1, 0, 70000, 0 }, ad.ByteArrayToInt(ib, 4));
		Vector v = new Vector();
		v.AddElement(new JInteger(4));
		v.AddElement(new JInteger(-2));
		Assert.Equal(new int[] { 4, -2 }, ad.IntegerVectorToIntAry(v));
		FastVector fv = new FastVector();
		fv.AddElement(new JInteger(9));
		Assert.Equal(new int[] { 9 }, ad.IntegerVectorToIntAry(fv));
	}

	[Fact]
	public void ClampsSumsAndArrayHelpers()
	{
		// When min exceeds max, as in Clamp(5, 4, 3), the min wins.
		Assert.Equal(3, AppData.Clamp(5, 0, 3));
		Assert.Equal(4, AppData.Clamp(5, 4, 3));
		Assert.Equal(-2L, AppData.Clamp(-9L, -2L, 3L));
		Assert.Equal(0.5f, AppData.Clamp(0.7f, 0f, 0.5f));
		Assert.Equal(2, AppData.ClampMin(1, 2));
		Assert.Equal(2, AppData.ClampMax(5, 2));
		Assert.Equal(5, AppData.Max(5, -1));
		Assert.Equal(-1, AppData.Min(5, -1));
		// A null array sums to 0, and the long overload holds 5000000000, which is past the int
		// range.
		Assert.Equal(0, AppData.Sum((int[])null));
		Assert.Equal(6, AppData.Sum(new int[] { 1, 2, 3 }));
		Assert.Equal(5000000000L, AppData.Sum(new long[] { 4000000000L, 1000000000L }));
		// -7 / 2 truncates toward zero to -3. An empty array averages to 0 rather than dividing by
		// zero.
		Assert.Equal(-3, AppData.Avg(new int[] { -3, -4 }));
		Assert.Equal(0, AppData.Avg(new int[0]));
		int[] list = new int[3];
		AppData.ArrayInit(list, 7);
		Assert.Equal(new int[] { 7, 7, 7 }, list);
		list[2] = 1;
		// ArrayChange swaps two positions, in int arrays and in Vectors alike.
		AppData.ArrayChange(list, 0, 2);
		Assert.Equal(new int[] { 1, 7, 7 }, list);
		Vector v = new Vector();
		v.AddElement("a");
		v.AddElement("b");
		AppData.ArrayChange(v, 0, 1);
		Assert.Equal("b", v.ElementAt(0));
		int[][] grid = { new int[] { 1, 2 }, new int[] { 3 } };
		// ArrayCopy copies each inner array, so writing copy[0][0] leaves grid unchanged.
		int[][] copy = AppData.ArrayCopy(grid);
		copy[0][0] = 9;
		Assert.Equal(1, grid[0][0]);
		Assert.Equal(3, copy[1][0]);
		AppData.ArrayInit(grid, 0);
		Assert.Equal(0, grid[1][0]);
		Assert.Equal(new int[] { 1, 7, 7, 0, 0 }, AppData.ExpandArray(list, 5));
	}

	[Fact]
	public void SortSearchAndExtremes()
	{
		AppData ad = AppData.GetInstance();
		int[] list = { 3, -5, 8, 0 };
		AppData.Sort(list);
		Assert.Equal(new int[] { -5, 0, 3, 8 }, list);
		// Sort is ascending by default and descending when passed false. BubbleSort below also
		// leaves its list descending.
		AppData.Sort(list, false);
		Assert.Equal(new int[] { 8, 3, 0, -5 }, list);
		list = new int[] { 1, 4, 2 };
		ad.BubbleSort(list);
		Assert.Equal(new int[] { 4, 2, 1 }, list);
		Assert.Equal(1, AppData.Search(list, 2));
		Assert.Equal(-1, AppData.Search(list, 9));
		// The third argument replaces -1 as the not-found result, yet a null array still gives -1.
		Assert.Equal(99, AppData.Search(list, 9, 99));
		Assert.Equal(-1, AppData.Search((int[])null, 9, 99));
		string[] s = { "a", null, "b" };
		Assert.Equal(2, AppData.Search(s, "b"));
		// Null elements are compared too, so searching for null finds index 1.
		Assert.Equal(1, AppData.Search(s, (string)null));
		Assert.Equal(7, AppData.Search(s, "c", 7));
		int[] v = { 3, -9, -1, 3, 9 };
		// In {3, -9, -1, 3, 9}, the smallest magnitude is -1 at index 2 and the smallest value is
		// -9 at index 1. For the largest magnitude, -9 and 9 tie and the earlier index, 1, wins.
		// GetMinAbsValue returns the value with its sign.
		Assert.Equal(2, AppData.GetMinAbsIndex(v));
		Assert.Equal(1, AppData.GetMinIndex(v));
		Assert.Equal(4, AppData.GetMaxIndex(v));
		Assert.Equal(1, AppData.GetMaxAbsIndex(v));
		Assert.Equal(-1, AppData.GetMinAbsValue(v));
		Assert.Equal(-1, AppData.GetMinIndex(new int[0]));
	}

	[Fact]
	public void RandomIsSeededJavaGenerator()
	{
		// Java's generator seeded with 42 first draws -1170105035.
		AppData.Randomize(42);
		// The result matches the magnitude of that draw taken modulo n: 1170105035 mod 1000000000
		// is 170105035.
		Assert.Equal(170105035, AppData.Random(1000000000));
		AppData.Randomize(7);
		int[] first = new int[20];
		for (int i = 0; i < first.Length; i++) {
			first[i] = AppData.Random(10);
			Assert.InRange(first[i], 0, 9);
		}
		// Reseeding with the same value replays the same sequence.
		AppData.Randomize(7);
		for (int i = 0; i < first.Length; i++) {
			Assert.Equal(first[i], AppData.Random(10));
		}
		for (int i = 0; i < 20; i++) {
			// With weight only at index 1, RandomChoice always returns 1. When no weight is
			// positive, it returns -1.
			Assert.Equal(1, AppData.RandomChoice(new int[] { 0, 5, 0 }));
		}
		Assert.Equal(-1, AppData.RandomChoice(new int[0]));
		Assert.Equal(-1, AppData.RandomChoice(new int[] { 0, 0 }));
	}

	[Fact]
	public void ParsingAndFormatting()
	{
		// GetIntArray splits on commas, and an empty string gives an empty array. GetInt2Array
		// splits rows on '&' first, and GetInt3Array splits on '@', then '&', then ','.
		Assert.Equal(new int[] { 3, -1, 20 }, AppData.GetIntArray("3,-1,20"));
		Assert.Empty(AppData.GetIntArray(""));
		int[][] two = AppData.GetInt2Array("1,2&3");
		Assert.Equal(new int[] { 3 }, two[1]);
		int[][][] three = AppData.GetInt3Array("1&2,3@4");
		Assert.Equal(new int[] { 2, 3 }, three[0][1]);
		Assert.Equal(4, three[1][0][0]);
		// Commas go every three digits, after any minus sign.
		Assert.Equal("1,234,567", AppData.CommaSeparate(1234567));
		Assert.Equal("-1,000", AppData.CommaSeparate(-1000));
		Assert.Equal("999", AppData.CommaSeparate(999));
		// Format pads on the left up to the width but never shortens a longer number.
		Assert.Equal("007", AppData.Format(7, 3, '0'));
		Assert.Equal("1234", AppData.Format(1234, 2, '0'));
	}

	[Fact]
	public void EasingGoesThereAndBack()
	{
		// Straight: up over frames 0..5, back down over 5..10, held at the ends.
		Assert.Equal(0, AppData.Easing2(0, 10, 10, 0, 0));
		// Frame 2 is 2/5 of the rise, giving 4, and frame 7 is 2/5 of the fall, giving 6.
		Assert.Equal(4, AppData.Easing2(0, 10, 10, 2, 0));
		Assert.Equal(10, AppData.Easing2(0, 10, 10, 5, 0));
		Assert.Equal(6, AppData.Easing2(0, 10, 10, 7, 0));
		Assert.Equal(0, AppData.Easing2(0, 10, 10, 12, 0));
		// A positive edging slows into the peak and speeds away from it; a negative one the reverse.
		Assert.Equal(6, AppData.Easing2(0, 10, 10, 2, 1));
		Assert.Equal(9, AppData.Easing2(0, 10, 10, 7, 1));
		Assert.Equal(1, AppData.Easing2(0, 10, 10, 2, -1));
		Assert.Equal(10, AppData.Easing2(0, 10, 10, 5, -1));
		// 100 * (1 - 0.8 * 0.8) is 36 on the way up and on the way down, with no floating-point noise.
		Assert.Equal(36, AppData.Easing2(0, 100, 10, 1, 1));
		Assert.Equal(36, AppData.Easing2(0, 100, 10, 9, 1));
	}

	[Fact]
	public void PolygonTriangleAndCircles()
	{
		AppData ad = AppData.GetInstance();
		int[][] square = { new int[] { 0, 0 }, new int[] { 10, 0 }, new int[] { 10, 10 }, new int[] { 0, 10 } };
		// Points outside the square are rejected, including one just below its lower edge.
		Assert.True(ad.CheckPointInPolygon(5, 5, square));
		Assert.False(ad.CheckPointInPolygon(15, 5, square));
		Assert.False(ad.CheckPointInPolygon(5, -1, square));
		Assert.True(AppData.CheckHitPointTriangle2D(1, 1, 0, 0, 4, 0, 0, 3));
		// A point lying on edge AB, such as (2,0), counts as a hit.
		Assert.True(AppData.CheckHitPointTriangle2D(2, 0, 0, 0, 4, 0, 0, 3));
		Assert.False(AppData.CheckHitPointTriangle2D(3, 3, 0, 0, 4, 0, 0, 3));
		// The 3-4-5 right triangle A(0,0) B(4,0) C(0,3).
		AssertCircle(1, 1, 1, AppData.GetInscribedCircle(0, 0, 4, 0, 0, 3));
		AssertCircle(2, 1.5f, 2.5f, AppData.GetCircumscribedCircle(0, 0, 4, 0, 0, 3));
		AssertCircle(6, 6, 6, AppData.GetEscribedCircle(0, 0, 4, 0, 0, 3, 0));
		AssertCircle(3, -3, 3, AppData.GetEscribedCircle(0, 0, 4, 0, 0, 3, 2));
		// Every call returns the shared static array getEscribedCircle_result. That is why each
		// result is checked before the next call overwrites it.
		Assert.Same(AppData.getEscribedCircle_result, AppData.GetEscribedCircle(0, 0, 4, 0, 0, 3, 1));
	}

	static void AssertCircle(float x, float y, float r, float[] c)
	{
		// Floats are compared to three decimal places.
		Assert.Equal(x, c[0], 3);
		Assert.Equal(y, c[1], 3);
		Assert.Equal(r, c[2], 3);
	}

	[Fact]
	public void IsometricGridAndRectangles()
	{
		AppData ad = AppData.GetInstance();
		// Cell (x, y) maps to ((x - y) * w, (x + y) * h). With w 20 and h 10, cell (2,1) gives
		// (20, 30). The defaults give (30, 45), which fits w 30 and h 15.
		Assert.Equal(new int[] { 30, 45 }, ad.GetIsometric(2, 1));
		Assert.Equal(new int[] { 20, 30 }, ad.GetIsometric(2, 1, 20, 10));
		Assert.Equal(new int[] { 60, 60 }, ad.GetCellCenter(2, 1));
		Assert.Equal(new int[] { 62, 61 }, ad.GetCellCenter(2, 1, 1, 0));
		// TransformIsometricView undoes TransformTopView here.
		Assert.Equal(new int[] { 20, 0 }, ad.TransformTopView(10, 5));
		Assert.Equal(new int[] { 10, 5 }, ad.TransformIsometricView(20, 0));
		int[] rc = { 0, 0, 10, 10 };
		// Rectangles are x, y, width, height, and CompositeRect returns their bounding union. With
		// a null first rectangle, it hands back the second array itself. For the short rectangles,
		// right edges 2 and 5 and bottoms 4 and 6 give width 7 and height 6 from (-2, 0).
		Assert.Equal(new int[] { 0, 0, 15, 15 }, ad.CompositeRect(rc, new int[] { 5, 5, 10, 10 }));
		Assert.Same(rc, ad.CompositeRect(null, rc));
		short[] sr = { -2, 0, 4, 4 };
		Assert.Equal(new short[] { -2, 0, 7, 6 }, ad.CompositeRect(sr, new short[] { 1, 1, 4, 5 }));
		// GetContainRect returns the overlap of two rectangles. Disjoint rectangles give the
		// second one's corner with zero size.
		Assert.Equal(new int[] { 5, 5, 5, 5 }, ad.GetContainRect(0, 0, 10, 10, 5, 5, 10, 10));
		Assert.Equal(new int[] { 20, 20, 0, 0 }, ad.GetContainRect(0, 0, 10, 10, 20, 20, 5, 5));
		Assert.Equal(new int[] { 72, 98 }, ad.GetEvenlyDivisionArea(0, 100, 10, 2, 3));
		// With a single division, the whole span 0..100 comes back.
		Assert.Equal(new int[] { 0, 100 }, ad.GetEvenlyDivisionArea(0, 100, 10, 0, 1));
		Assert.Equal(new int[] { 0, 0, 300, 200 }, AppData.GetImageRect(new bririlin.unity.ui.Image("a", 300, 200)));
	}

	[Fact]
	public void RoundingRotationAndLongs()
	{
		AppData ad = AppData.GetInstance();
		// Angles are degrees.
		Assert.Equal(125, ad.RotaryMotion(90, 125));
		Assert.Equal(63, ad.RotaryMotion(30, 125));
		Assert.Equal(-10, ad.RotaryMotion(270, 10));
		Assert.Equal(0, ad.RotaryMotion(0, 125));
		// Halves round away from zero.
		Assert.Equal(3, AppData.RoundFloat(2.5f));
		Assert.Equal(-3, AppData.RoundFloat(-2.5f));
		Assert.Equal(2, AppData.RoundFloat(2.4f));
		// The first int becomes the high 32 bits and the second the low 32 bits, read without
		// sign, so (1, -1) gives 0x1FFFFFFFF.
		Assert.Equal(0x1FFFFFFFFL, ad.IntsToLong(1, -1));
		Assert.Equal(unchecked((long)0xFFFFFFFF00000005UL), ad.IntsToLong(-1, 5));
	}
}
