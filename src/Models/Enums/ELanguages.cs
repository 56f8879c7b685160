namespace RalleLia.Models.Enums
{
    public enum ELanguages
    {
        SPANISH = 1, // es
        ENGLISH = 2, // en
        FRENCH = 3, // fr
        CATALAN = 4 //ca
    }
}
