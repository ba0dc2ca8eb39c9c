/*
 * A hidden input that sets its type to "hidden" after creation.
 */
namespace Scot
{
	/// <summary>
	/// http://www.w3schools.com/jsref/dom_obj_hidden.asp
	/// </summary>
	public class InputHidden : Input
	{
		public override void OnAfterCreation()
		{
			Type = "hidden";
		}
	}
}
