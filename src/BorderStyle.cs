/*
 * Values of the CSS border-style property, plus Inherit, written in PascalCase.
 */
using System;

namespace Scot
{
    public enum BorderStyle
    {
        None, 
        Hidden,
        Dotted, 
        Dashed, 
        Solid, 
        Double, 
        Groove, 
        Ridge, 
        Inset, 
        Outset, 
        Inherit
    }
}
