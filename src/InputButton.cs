/*
 * An input that sets its type to "button" once it has been created.
 */
namespace  Scot
{
	public class InputButton : Input
	{
		public override void OnAfterCreation()
		{
			Type = "button";
		}
	}
}
