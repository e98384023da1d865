/*
 * Base record with two public ints, id_ and timing_, and no behaviour of its own.
 */
namespace data
{
	public class BaseData
	{
		public int id_;

		public int timing_;
	}
}
