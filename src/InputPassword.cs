/*
 * A text input, keeping the text members, whose type becomes "password" after creation.
 */
namespace Scot
{
	/// <summary>
	/// http://www.w3schools.com/jsref/dom_obj_password.asp
	/// </summary>
	public class InputPassword : InputText
	{
		public override void OnAfterCreation()
		{
			Type = "password";
		}
	}
}
