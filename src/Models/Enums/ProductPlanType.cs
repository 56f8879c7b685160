/*
 * Has one member, FREE, which is also the default value 0.
 */
namespace RalleLia.Models.Enums
{
    public enum ProductPlanType
    {
        FREE
    }
}
