/*
 * One page of metadata categories, whose JSON keys match the lower-case property names.
 */
namespace OnshapeApi;

public class OnshapeMetadataCategories
{
    public string next { get; set; }

    public string href { get; set; }

    public OnshapeMetadataCategory[] items { get; set; }
}
