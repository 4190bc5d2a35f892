/*
 * The value type of a custom property, numbered as the service numbers it in "valueType".
 */
namespace OnshapeApi.Enums
{
    public enum OnshapeCustomPropertyValueTypes_e
    {
        STRING = 0,
        BOOL = 1,
        INT = 2,
        DOUBLE = 3,
        DATE = 4,
        ENUM = 5,
        OBJECT = 6,
        BLOB = 7,
        USER = 8
    }
}
