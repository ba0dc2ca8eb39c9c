/*
 * Browser kinds, with Unknown as the zero value and so the default.
 */
namespace Scot
{
    /// <summary>
    /// http://www.useragentstring.com/pages/Chrome/
    /// </summary>
    public enum Browser
    {
        Unknown,
        Chrome,
        IExplore,
        Firefox
    }
}
