using java.lang;

namespace data
{
	// Something thrown or shot. flight.txt: id, image of resFlight_.
	public class FlightData
	{
		public int image_;

		public FlightData(string[] f)
		{
			image_ = JInteger.ParseInt(f[1]);
		}
	}
}
