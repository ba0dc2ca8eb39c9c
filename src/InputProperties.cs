namespace Scot
{
    /// <summary>
    /// Names are used through ToString as the browser property names, so renaming a member changes
    /// which property is read or written.
    /// </summary>
    enum InputProperties
    {
        disabled,
        form,
        name,
        type,
        value,

        //used by radio/checkbox elements
        defaultChecked,

        //used by file element
        accept,

        //used by text/password elements
        defaultValue,

        maxLength,
        readOnly,

        /// <summary>
        /// Shared by select, text and password elements.
        /// </summary>
        size, // select, text, password
        defaultSelected,
        index,

        selected,  // option(select)
        text,

        /// <summary>
        /// Read and written by Select.
        /// </summary>
        length, //select
        multiple, //select

        selectedIndex, //select

        rows //textarea
    };
}
