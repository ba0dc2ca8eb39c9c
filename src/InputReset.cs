/*
 * An input that sets its type to "reset" after creation.
 */
namespace Scot
{
	public class InputReset : Input
	{
		public override void OnAfterCreation()
		{
			Type = "reset";
		}
	}
}
