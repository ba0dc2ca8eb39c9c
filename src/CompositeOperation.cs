/*
 * Canvas globalCompositeOperation modes, spelled with underscores where the canvas keywords have
 * hyphens.
 */
namespace Scot
{
    public enum CompositeOperation
    {
        source_over,
        source_atop,
        source_in,
        source_out,
        destination_over,
        destination_atop,
        destination_in,
        destination_out,
        lighter,
        copy,
        xor
    }
}
