/*
 * Signature of handlers that receive an input event with its JsInputEventArgs.
 */
using System;

namespace Scot
{
    public delegate void JsInputEventHandler(Object sender, JsInputEventArgs e);
}
