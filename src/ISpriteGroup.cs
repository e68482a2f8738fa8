/*
 * Declares an empty generic interface with no members at all.
 */
namespace Commons.Entities
{
	public interface ISpriteGroup<T>
	{
	}
}
