/*
 * A file input whose Access property reads and writes the page's "accept" property.
 */
namespace Scot
{
	public class InputFile : Input
	{
		public string Access { get { return ScriptHandler.GetProperty(InputProperties.accept.ToString()); } set { ScriptHandler.SetProperty(InputProperties.accept.ToString(), value); } }
		public override void OnAfterCreation()
		{
			Type = "file";
		}
	}
}
