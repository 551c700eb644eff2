namespace DSContainer.Browser
{
    /// <summary>
    /// Size of the statistics cache: datasets, filters over all datasets, and variables with
    /// calculated statistics (a name counted once per dataset).
    /// </summary>
    public class CacheStatInfo
    {
        public int NumberOfContainers { get; set; }
        public int NumberOfFilters { get; set; }
        public int NumberOfVariables { get; set; }
    }
}
