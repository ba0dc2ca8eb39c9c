namespace Scot
{
    #region Enumerations

    /// <summary>
    /// Not sure what the values for these mean. Haven't found anything in the W3C documentation.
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
