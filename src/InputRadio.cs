/*
 * Reuses the checkbox's checked members but sets the type to "radio".
 */
namespace Scot
{
	public class InputRadio : InputCheckbox
	{
		public override void OnAfterCreation()
		{
			Type = "radio";
		}
	}
}
