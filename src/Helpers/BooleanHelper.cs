namespace RalleLia.Helpers
{
    /// <summary>
    /// Boolean values for XAML command parameters ({x:Static helpers:BooleanHelper.True}).
    /// </summary>
    public static class BooleanHelper
    {
        public const bool True = true;
        public const bool False = false;
    }
}
