/*
 * Abstract Query base with only a protected constructor; GetClient derives from it.
 */
namespace MeldeTo.ProX.Common.Db
{
	public abstract class NolockQuery : Query
	{
		protected NolockQuery()
		{
		}
	}
}
