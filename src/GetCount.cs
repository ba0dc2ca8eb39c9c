/*
 * Signature of a parameterless callback that returns a count as an int.
 */
namespace Scot
{
    public delegate int GetCount();
}
