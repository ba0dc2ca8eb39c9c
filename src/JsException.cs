/*
 * Exception type whose only state is the message given to Exception.
 */
using System;

namespace Scot
{
  public class JsException : Exception
  {
    public JsException(string message)
      : base(message)
    {
    }
  }
}
