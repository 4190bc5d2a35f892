/*
 * Enumerates three item kinds, part, assembly and drawing, numbered 0 to 2.
 */
namespace Monarch.Enums
{
    public enum ItemTypes_e
    {
        Part,
        Assembly,
        Drawing
    }
}
