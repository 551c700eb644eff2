/*
 * Declares a string-taking filter change delegate and a filter-tab interface.
 */
namespace VelnoTro.Modules.CustomTabs
{
    public delegate void FilterChangeHandler(string newFilter);

    internal interface IFilterTabPage
    {
        string FilterText { get; }
        string FilterCheckBox { get; }
    }
}
