namespace mellevan.web.shared.enumerations
{
    /// <summary>
    /// Kinds of import summary; the member name is written into the import summary URL.
    /// </summary>
    public enum ImportSummaryType
    {
        EvderenJobs
    }
}
