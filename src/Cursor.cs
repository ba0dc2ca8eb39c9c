/*
 * Values of the CSS cursor property in PascalCase, with underscores where the resize keywords have
 * hyphens.
 */
namespace Scot
{
    public enum Cursor
    {
        Auto, 
        Crosshair, 
        Default, 
        E_resize, 
        Help, 
        Move, 
        N_resize, 
        NE_resize, 
        NW_resize, 
        Pointer, 
        S_resize, 
        SE_resize, 
        SW_resize, 
        Text, 
        Url, 
        W_resize, 
        Wait 
    }
}
