/*
 * A button element whose creation hook is empty, so no input type is set.
 */
namespace Scot
{
	/// <summary>
	/// http://www.w3schools.com/jsref/dom_obj_button.asp
	/// </summary>
	public class Button : Input
	{
		public override void OnAfterCreation() { }
	}
}
