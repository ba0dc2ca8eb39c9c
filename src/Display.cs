/*
 * Values of the CSS display property in alphabetical order, with underscores where the keywords
 * have hyphens, such as table_row_group.
 */
namespace Scot
{
    public enum Display
    {
        block,
        compact,
        inherit,
        inline,
        inline_block,
        inline_table,
        list_item,
        marker,
        none,
        run_in,
        table,
        table_caption,
        table_cell,
        table_column,
        table_column_group,
        table_footer_group,
        table_header_group,
        table_row,
        table_row_group
    }
}
