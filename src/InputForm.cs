/*
 * Wraps a form element on top of Input, with the default tag set to form. Each property is a live
 * script read or write of the form property of the same name. Reset and Submit call the form's own
 * methods without waiting for a result. Elements builds its collection on first use and points the
 * collection's count at Length, so each Count re-reads the form's length.
 */
namespace Scot
{
  public class InputForm : Input
  {
    FormElementCollection fElements = null;
    public InputForm()
    {
      fDefaultTag = "form";
    }
    public FormElementCollection Elements
    {
      get
      {
        // The collection and its GetCount handler are made once and reused, so the handler is
        // attached only one time.
        if (fElements == null)
        {
          fElements = new FormElementCollection(this);
          fElements.GetCount += new GetCount(fElements_GetCount);
        }
        return fElements;
      }
    }
    int fElements_GetCount()
    {
      return Length;
    }
    public string AcceptCharset
    {
      get { return ScriptHandler.GetProperty("acceptCharset"); }
      set { ScriptHandler.SetProperty("acceptCharset", value); }
    }
    public string Action
    {
      get { return ScriptHandler.GetProperty("action"); }
      set { ScriptHandler.SetProperty("action", value); }
    }
    public string Enctype
    {
      get { return ScriptHandler.GetProperty("enctype"); }
      set { ScriptHandler.SetProperty("enctype", value); }
    }
    public int Length
    {
      // The reply text goes through FromHtmlValue with typeof(int), which ends in
      // Convert.ChangeType.
      get { return (int)ScriptHandler.GetProperty(InputProperties.length.ToString(), typeof(int)); }
      set { ScriptHandler.SetProperty(InputProperties.length.ToString(), value); }
    }
    public string Method
    {
      get { return ScriptHandler.GetProperty("method"); }
      set { ScriptHandler.SetProperty("method", value); }
    }
    public string Name
    {
      get { return ScriptHandler.GetProperty("name"); }
      set { ScriptHandler.SetProperty("name", value); }
    }
    public string Target
    {
      get { return ScriptHandler.GetProperty("target"); }
      set { ScriptHandler.SetProperty("target", value); }
    }
    public void Reset()
    {
      ScriptHandler.ExecuteMethod("reset");
    }
    public void Submit()
    {
      ScriptHandler.ExecuteMethod("submit");
    }
  }
}
