namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    /// <summary>
    /// PolicyFeatureParameter.PolicyFeatureID: the job property a policy feature checks (the ids
    /// the server sends, the same the 360 facade maps its filter rules to).
    /// </summary>
    public enum FeatureType
    {
        DocumentTitle = 1,
        PrintApplication = 2,
        TotalPages = 3,
        Copies = 4,
        Duplex = 5,
        Color = 6,
        PaperSize = 7,
        PrintQuality = 8,
        Times = 9,
        SpoolSize = 10,
        Cost = 11,
        DayOfWeek = 12
    }

    /// <summary>
    /// PolicyFeatureParameter.CompareTypeID: how a feature compares the job's value with its own;
    /// Between takes two values joined by '¬'.
    /// </summary>
    public enum CompareType
    {
        Equal = 2,
        NotEqual = 3,
        GreaterThan = 4,
        EqualOrGreaterThan = 5,
        LessThan = 6,
        EqualOrLessThan = 7,
        Between = 8
    }
}
