/*
 * The single member CHRONOS has value 0, so default(EProduct) equals it.
 */
namespace RalleLia.Models.Enums
{
    public enum EProduct
    {
        CHRONOS
    }
}
