/*
 * Enumerates two property categories, custom and configuration-specific, numbered 0 and 1.
 */
namespace Monarch.Enums
{
    public enum SolidworksPropertyCategories_e
    {
        Custom,
        ConfigurationSpecific
    }
}
