/*
 * Where an exception arose: in script, in the browser, or on the server.
 */
namespace Scot
{
    public enum ExceptionSource
    {
        Javascript,
        Browser,
        Server
    }
}
