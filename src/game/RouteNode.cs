namespace game
{
	// A node of a route search over the map chips: flag_ bit 1 = reachable, cost_ = cost so far.
	public class RouteNode
	{
		public int flag_;

		public int cost_ = int.MaxValue;
	}
}
