/*
 * Loads the small village map into the shared AppData and checks how residents, buildings, queues
 * and route nodes link together. Fresh reloads the base map and clears the focused human, so each
 * test starts from the same three residents. Tests that remove humans reload again at the end,
 * because the singleton carries over into later tests. At and Holds read the chip grid and
 * FastVectors directly, comparing by reference. Nodes builds a hand-made route-cost grid that the
 * routing helpers read alongside the real map chips.
 */
using System;
using System.IO;
using Xunit;
using main;
using data;
using game;
using bririlin.unity.util;
using java.io;

// The village map (res/1/8/map00.mab, 12x12, road along row 6): house A (model 10) at x 2..3, y 4..5
// with resident 1; house B at x 2..3, y 7..8 with resident 2; workshop W (model 20, frame 1) at x 8,
// y 4..5 worked by 1; workshop C (model 20, under construction) at x 5..6, y 7; store (model 110) at
// (9,7) kept by 3. Chip (x, y) is drawn at ((x - y + 11) * 30, (x + y) * 15).
public class MapTests
{
	static AppData Fresh()
	{
		AppData ad = AppData.GetInstance();
		ad.LoadBaseMap();
		ad.frmGame_.focus_ = null;
		return ad;
	}

	static Building At(AppData ad, int x, int y)
	{
		return ad.map_.mapchips_[y][x].GetBuilding();
	}

	/// <summary>
	/// Only the first elementCount slots are live, and entries are matched by reference.
	/// </summary>
	static bool Holds(FastVector v, object o)
	{
		for (int i = 0; i < v.elementCount; i++) {
			if (v.elementData[i] == o) {
				return true;
			}
		}
		return false;
	}

	[Fact]
	public void LoadBaseMapBringsInTheResidents()
	{
		AppData ad = Fresh();
		Assert.Equal(3, ad.allHumans_.elementCount);
		Human h = ad.SearchHuman(1);
		// A building spans several chips, and each chip returns the same Building, so chip (3,5)
		// also gives house A.
		Assert.Same(At(ad, 2, 4), h.house_);
		Assert.Same(At(ad, 8, 4), h.workshop_);
		Assert.Same(h, At(ad, 8, 5).human_);
		Assert.Same(At(ad, 3, 5), h.GetMapChip().GetBuilding());
		Assert.Equal(15, At(ad, 9, 7).stock_[0]);
		Assert.Same(At(ad, 9, 7), ad.map_.modelTable_[110].ElementAt(0));
		Assert.Equal(2, ad.map_.modelTypeTable_[1].Size());
	}

	[Fact]
	public void CreateHumanRegistersInBothLists()
	{
		AppData ad = Fresh();
		// The first argument picks the list in humans_ and the second becomes characterIndex_.
		// Every new human also joins allHumans_.
		Human h = ad.CreateHuman(2, 4);
		Human g = ad.CreateHuman(2, 5);
		Assert.True(Holds(ad.allHumans_, h) && Holds(ad.humans_[2], h) && !Holds(ad.humans_[0], h));
		Assert.Equal(4, h.characterIndex_);
		Assert.NotEqual(g.id_, h.id_);
		Assert.Equal(-1, h.queueXi_);
		Assert.Equal(-1, h.queueIndex_);
		Assert.Null(h.GetFirstScript());
	}

	[Fact]
	public void RemoveHumanUnlinksWorkplaceAndFocus()
	{
		AppData ad = Fresh();
		Human h = ad.SearchHuman(1);
		Human other = ad.SearchHuman(2);
		ad.frmGame_.focus_ = h;
		// Removing the focused human clears the focus and unlinks the human from its workshop chip
		// and from its own workshop_ field. The other residents keep their links.
		ad.RemoveHuman(h);
		Assert.Null(ad.frmGame_.focus_);
		Assert.Null(At(ad, 8, 5).human_);
		Assert.Null(h.workshop_);
		Assert.False(Holds(ad.allHumans_, h) || Holds(ad.humans_[0], h));
		Assert.Same(other, At(ad, 3, 8).human_);
		ad.frmGame_.focus_ = other;
		ad.RemoveHuman(ad.SearchHuman(3));
		Assert.Null(At(ad, 9, 7).human_);
		// Null is ignored and leaves an unrelated focus in place.
		ad.RemoveHuman(null);
		Assert.Same(other, ad.frmGame_.focus_);
		Assert.Equal(1, ad.allHumans_.elementCount);
		// Restores the three residents for later tests.
		ad.LoadBaseMap();
	}

	[Fact]
	public void RemoveAllHumansEmptiesEveryList()
	{
		AppData ad = Fresh();
		ad.CreateHuman(1, 4);
		ad.RemoveAllHumans();
		Assert.Equal(0, ad.allHumans_.elementCount);
		for (int i = 0; i < ad.humans_.Length; i++) {
			Assert.Equal(0, ad.humans_[i].elementCount);
		}
		Assert.Null(At(ad, 8, 5).human_);
		ad.LoadBaseMap();
	}

	[Fact]
	public void SearchHumanByCharacterAndId()
	{
		AppData ad = Fresh();
		Human h = ad.SearchHuman(2);
		Assert.Same(At(ad, 3, 8), h.house_);
		Assert.Same(h, ad.allHumans_.elementData[ad.SearchHumanIndex(2)]);
		Assert.Same(h, ad.SearchHumanId(h.id_));
		Assert.Null(ad.SearchHuman(5));
		Assert.Equal(-1, ad.SearchHumanIndex(5));
		Assert.Null(ad.SearchHumanId(-7));
		// Residents sit in humans_[0] in load order, so resident 2 is at index 1.
		Assert.Equal(1, ad.SearchHumanIndex(2, ad.humans_[0]));
	}

	/// <summary>
	/// Creates a human and sets its queue fields directly, without any walking.
	/// </summary>
	static Human Queue(AppData ad, int x, int y, int index, int type, int dir)
	{
		Human h = ad.CreateHuman(1, 4);
		h.queueXi_ = x;
		h.queueYi_ = y;
		h.queueIndex_ = index;
		h.queueType_ = type;
		h.queueDirection_ = dir;
		return h;
	}

	[Fact]
	public void QueuesAtOneBuilding()
	{
		AppData ad = Fresh();
		Human q0 = Queue(ad, 8, 5, 0, 0, 2);
		Human q1 = Queue(ad, 8, 4, 1, 0, 2);
		Human q2 = Queue(ad, 8, 5, 2, 0, 2);
		q0.visit_ = q1.visit_ = q2.visit_ = At(ad, 8, 5);
		Queue(ad, 8, 4, 0, 1, 2);
		Queue(ad, 3, 5, 5, 0, 2);
		// Chips (8,4) and (8,5) both belong to W, so q0, q1 and q2 form one queue of 3. The type-1
		// entry and the one at house A stay out. Passing q1 leaves it out of the count, and road
		// chip (8,6) has no queue.
		Assert.Equal(3, ad.GetQueueNum(8, 5, 1));
		Assert.Equal(3, ad.GetQueueNum(8, 4, -1, 0));
		Assert.Equal(2, ad.GetQueueNum(8, 5, 1, q1, 0));
		Assert.Equal(0, ad.GetQueueNum(8, 6, 1));
		// The last index is the highest one, 2, or 1 once q2 is excluded.
		Assert.Equal(2, ad.GetLastQueueIndex(8, 4, 1, 0));
		Assert.Equal(1, ad.GetLastQueueIndex(8, 4, 1, q2, 0));
		Assert.Same(q1, ad.GetQueueHuman(8, 5, 1, 1));
		Assert.Null(ad.GetQueueHuman(8, 5, 1, 3));
		Assert.Equal(2, ad.GetLastQueueIndexNode(At(ad, 8, 5), 0, null, 0));
		Assert.Equal(1, ad.GetLastQueueIndexNode(At(ad, 8, 5), 0, q2, 0));
		// The head stands on the road chip (8,6) in front; the next slot steps away from the building.
		Assert.Equal(new int[] { 420, 225, -1 }, ad.GetOrderPosition(8, 5, 2, 0, q0, 0));
		Assert.Equal(new int[] { 408, 231, -1 }, ad.GetOrderPosition(8, 5, 2, 2, q2, 0));
		// In front of house A the centre sub-cell is blocked in its evade map, so the head moves toward the road.
		Assert.Equal(new int[] { 280, 125, -1 }, ad.GetOrderPosition(2, 6, 0, 0, null, 0));
		// Node queues start at W's centre (465, 203) and count the two people ahead of q2.
		Assert.Equal(new int[] { 465, 203, 0 }, ad.GetOrderNodePosition(At(ad, 8, 5), 0, 0, q0));
		// q2, with two people ahead, stands 20 right and 10 up from the centre.
		Assert.Equal(new int[] { 485, 193, 0 }, ad.GetOrderNodePosition(At(ad, 8, 5), 0, 2, q2));
	}

	// Road nodes cost 10 a chip from (0,6); open ground costs 500 (0,1: 400), except (10..11, 0..1) unreachable
	// and (11,6) reachable but never reached.
	static RouteNode[][] Nodes()
	{
		RouteNode[][] n = new RouteNode[12][];
		for (int y = 0; y < 12; y++) {
			n[y] = new RouteNode[12];
			for (int x = 0; x < 12; x++) {
				n[y][x] = new RouteNode();
				// Flag 0 marks a node as unreachable.
				n[y][x].flag_ = x >= 10 && y < 2 ? 0 : 1;
				n[y][x].cost_ = y == 6 ? x * 10 : 500;
			}
		}
		n[1][0].cost_ = 400;
		n[6][11].cost_ = int.MaxValue;
		return n;
	}

	[Fact]
	public void RoutesOverTheNodeMap()
	{
		AppData ad = Fresh();
		RouteNode[][] n = Nodes();
		MapChip[][] mc = ad.map_.mapchips_;
		// From (2,5), the road node (2,6), at cost 20, is the cheapest neighbour.
		Assert.Same(n[6][2], ad.GetNearNeighborNode(n, 2, 5, 0));
		Assert.Null(ad.GetNearNeighborNode(n, 0, 0, 0));
		Assert.Same(n[1][0], ad.GetNearNeighborNode(n, 0, 0, -1));
		Assert.Null(ad.GetNearNeighborNode(n, 11, 5, 0));
		// A building chip gives one of that building's own chips, and an unreachable node gives
		// null.
		Assert.Same(mc[5][2], ad.GetLowestMapChip(n, 2, 4));
		Assert.Same(mc[5][8], ad.GetLowestMapChip(n, 8, 4));
		Assert.Same(mc[0][0], ad.GetLowestMapChip(n, 0, 0));
		Assert.Null(ad.GetLowestMapChip(n, 11, 0));
		java.util.Vector v = new java.util.Vector();
		v.AddElement(mc[5][8]);
		v.AddElement(mc[7][5]);
		v.AddElement(mc[0][0]);
		v.AddElement(null);
		v.AddElement(mc[5][3]);
		MapChip[] chips = ad.MapChipVectorToArray(v);
		// Null entries and the bare chip (0,0) always drop out. The unfinished workshop's chip
		// (5,7) is kept only when the flag is true.
		Assert.Equal(new MapChip[] { mc[5][3], mc[5][8] }, ad.AdjustLinkedMapChip(chips, n, false));
		Assert.Equal(new MapChip[] { mc[5][3], mc[7][5], mc[5][8] }, ad.AdjustLinkedMapChip(chips, n, true));
		Building[] ws = ad.BuildingVectorToArray(ad.map_.modelTable_[20]);
		Assert.Equal(new MapChip[] { mc[5][8] }, ad.AdjustLinkedBuildings(ws, n, false));
		// With the flag true, C contributes both of its chips. The same building passed twice
		// yields its chip only once.
		Assert.Equal(new MapChip[] { mc[7][5], mc[7][6], mc[5][8] }, ad.AdjustLinkedBuildings(ws, n, true));
		Assert.Equal(new MapChip[] { mc[5][8] }, ad.AdjustLinkedBuildings(new Building[] { ws[0], ws[0] }, n, false));
		// Chips are ordered by their matching cost, 50 before 80, and the one at int.MaxValue is
		// dropped.
		Assert.Equal(new MapChip[] { mc[7][5], mc[5][8] }, ad.AdjustMapChip(new MapChip[] { mc[5][8], mc[7][5], mc[0][0] }, new int[] { 80, 50, int.MaxValue }));
		TextWriter old = Console.Out;
		StringWriter sw = new StringWriter();
		Console.SetOut(sw);
		try {
			// PrintNodeMap writes to Console, so its output is captured and the original writer is
			// restored in finally.
			AppData.PrintNodeMap(n, 0, 6, 3, 5);
		} finally {
			Console.SetOut(old);
		}
		string[] lines = sw.ToString().Split('\n');
		Assert.Contains("☆", lines[8]);
		Assert.Contains("◎", lines[7]);
		Assert.Contains("○", lines[7]);
		Assert.Contains("■", lines[2]);
	}

	[Fact]
	public void UpkeepCountsPlacedBuildings()
	{
		AppData ad = Fresh();
		// two houses * 2 + two workshops * 3 + the store's 5; road chips are no buildings
		Assert.Equal(15, ad.GetUpkeep());
	}
}
