namespace Scot
{
    #region Enumerations

    /// <summary>
    /// The directions in which a canvas pattern repeats; CanvasContext.Repeats holds the page's
    /// keyword for each value.
    /// </summary>

    public enum Direction
    {
        /// <summary>
        /// None is zero, the default for an unset field.
        /// </summary>
        None,
        Horizontal,
        Vertical,
        Both,
    }

    #endregion
}
