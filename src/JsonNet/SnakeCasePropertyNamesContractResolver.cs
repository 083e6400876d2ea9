/*
 * Fixes the separator to an underscore, so thisIsName resolves to this_is_name.
 */
namespace JsonNet
{
	public class SnakeCasePropertyNamesContractResolver : DeliminatorSeparatedPropertyNamesContractResolver
	{
		public SnakeCasePropertyNamesContractResolver()
			: base('_')
		{
		}
	}
}
