/*
 * Event arguments carrying an error message and an ExceptionSource, with Handled starting false.
 */
using System;

namespace Scot
{
  public class ErrorEventArgs: EventArgs 
  {
    public bool Handled;
    private ExceptionSource Runtime;
    public string Message;

    public ErrorEventArgs(string message, ExceptionSource runtime)
    {
      Handled = false;
      Runtime = runtime;
      Message = message;
    }
  }
}
