/*
 * An input that sets its type to "submit" after creation.
 */
namespace Scot
{
	public class InputSubmit : Input
	{
		public override void OnAfterCreation()
		{
			Type = "submit";
		}
	}
}
