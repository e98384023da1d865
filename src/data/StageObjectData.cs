/*
 * Subclass of BaseData that adds no members, so it carries only id_ and timing_.
 */
namespace data
{
	public class StageObjectData : BaseData
	{
	}
}
