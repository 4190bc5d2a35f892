/*
 * Part metadata with a Material object, which is written under the key "Material" because no
 * attribute renames it.
 */
namespace OnshapeApi;

public class OnshapePartMetadata
{
    // Properties

    public OnshapeMaterialLibraryRequest Material { get; set; }
}
