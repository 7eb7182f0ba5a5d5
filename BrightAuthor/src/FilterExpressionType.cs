namespace BrightAuthor
{
    /// <summary>
    /// The operators of a tag filter expression, as FilterUtils.GetExpressionType reads them.
    /// </summary>
    public enum FilterExpressionType
    {
        None,
        ContainsAll,
        ContainsAny,
        Contains,
        DoesNotContain,
        BeginsWith,
        EndsWith,
        IsGreaterThan,
        IsLessThan,
        IsInTheRange,
        IsNotInTheRange,
        IsAfter,
        IsBefore,
        IsIn,
        IsNotIn,
        Is,
        IsNot,
        InTheLast,
        NotInTheLast,
        GpsLocationIn,
        GpsLocationNotIn
    }
}
