namespace RalleLia.Helpers
{
    /// <summary>
    /// Results of range intersection.
    /// 
    /// The intersection types are not symmetric.
    /// </summary>
    public enum IntersectionType
    {
        None = -1,
        
        EndsInRange,
        StartsInRange,
        RangesEqauled,

        ContainedInRange,
        ContainsRange,

        ContainedInRangeAndSameStart,
        ContainedInRangeAndSameEnd
    }
}
