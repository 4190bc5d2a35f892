/*
 * The publish state of a category property, numbered as the service numbers it in "publishState".
 */
namespace OnshapeApi.Enums
{
    public enum OnshapeCustomPropertyPublishStates_e
    {
        PENDING = 0,
        ACTIVE = 1,
        INACTIVE = 2
    }
}
