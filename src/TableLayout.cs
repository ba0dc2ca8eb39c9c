/*
 * Values of the CSS table-layout property: Auto, Fixed or Inherit.
 */
namespace Scot
{
    public enum TableLayout
    {
        Auto, 
        Fixed, 
        Inherit
    }
}
