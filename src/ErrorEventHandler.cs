/*
 * Signature of handlers that receive an error event and its ErrorEventArgs.
 */
namespace Scot
{
    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);
}
