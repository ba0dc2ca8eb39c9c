/*
 * Wraps an input element whose properties are read and written live through the ScriptHandler, so
 * each get sends a script query and waits for the reply. The constructor sets the default tag to
 * Input. Form asks for the id of the owning form and resolves it through the document's element
 * table as an InputForm.
 */
namespace Scot
{
  public class Input:Element
  {
    public Input()
    {
      fDefaultTag = "Input";
    }
    public bool Disable
    {
      // The disabled property's reply text is converted to bool through FromHtmlValue<bool>.
      get { return ScriptHandler.GetProperty<bool>(InputProperties.disabled.ToString()); }
      set { ScriptHandler.SetProperty(InputProperties.disabled.ToString(), value); }
    }
    public Element Form
    {
      get
      {
        // The enum names are joined with a dot, so a single query reads form.id on the script
        // side.
        string id = ScriptHandler.GetProperty(InputProperties.form + "." + ElementProperty.id);
        if (id != null) return Document.Elements[id, typeof(InputForm)];
        return null;
      }
    }
    public string Name
    {
      get { return ScriptHandler.GetProperty(InputProperties.name.ToString()); }
      set { ScriptHandler.SetProperty(InputProperties.name.ToString(), value); }
    }
    public virtual string Type
    {
      get { return ScriptHandler.GetProperty(InputProperties.type.ToString()); }
      set { ScriptHandler.SetProperty( InputProperties.type.ToString(), value); }
    }
    public string Value
    {
      get { return ScriptHandler.GetProperty( InputProperties.value.ToString()); }
      set { ScriptHandler.SetProperty( InputProperties.value.ToString(), value); }
    }
  }
}
