/*
 * One entry of the account's purchase list. Callers only count the entries, so no field is mapped.
 */
namespace OnshapeApi
{
    public class OnshapePurchase
    {
    }
}
