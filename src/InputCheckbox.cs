/*
 * A checkbox input: Checked reads and writes the "checked" property, DefaultChecked is read-only,
 * and creation sets the type "checkbox".
 */
namespace Scot
{
	public class InputCheckbox : Input
	{
		public bool Checked { get { return (bool)ScriptHandler.GetProperty("checked", typeof(bool)); } set { ScriptHandler.SetProperty("checked", value); } }
		public bool DefaultChecked { get { return (bool)ScriptHandler.GetProperty(InputProperties.defaultChecked.ToString(), typeof(bool)); } }
		public override void OnAfterCreation()
		{
			Type = "checkbox";
		}
	}
}
