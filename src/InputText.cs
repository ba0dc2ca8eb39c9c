/*
 * A text input: typed getters ask the script handler for a value of the given type and unbox it,
 * setters pass the value as is, and creation sets the type "text".
 */
namespace Scot
{
	public class InputText : Input
	{
		public string DefaultValue { get { return ScriptHandler.GetProperty(InputProperties.defaultValue.ToString()); } set { ScriptHandler.SetProperty(InputProperties.defaultValue.ToString(), value); } }
		public int MaxLength { get { return (int)ScriptHandler.GetProperty(InputProperties.maxLength.ToString(), typeof(int)); } set { ScriptHandler.SetProperty(InputProperties.maxLength.ToString(), value); } }
		public bool ReadOnly { get { return (bool)ScriptHandler.GetProperty(InputProperties.readOnly.ToString(), typeof(bool)); } set { ScriptHandler.SetProperty(InputProperties.readOnly.ToString(), value); } }
		public int Size { get { return (int)ScriptHandler.GetProperty(InputProperties.size.ToString(), typeof(int)); } set { ScriptHandler.SetProperty(InputProperties.size.ToString(), value); } }

		public void Select()
		{
			ScriptHandler.ExecuteMethod("select");
		}

		public override void OnAfterCreation()
		{
			Type = "text";
		}
		/// <summary>
		/// Overridden so Text reads and writes the input's value property; the getter calls
		/// ToString on whatever the indexer returns.
		/// </summary>
		public override string Text
		{
			get { return this[InputProperties.value.ToString()].ToString(); }
			set { this[InputProperties.value.ToString()] = value; }
		}
	}
}
