/*
 * Contract for a search view, hidden from COM. It holds saved search criteria in global and
 * non-global sets, with a default entry, and takes the searchable physical schemas (keyed by
 * identity) and logical schemas. It returns the criteria currently built, reports and sets the
 * in-progress UI state, gets and sets saved filters, and lists the physical asset providers
 * currently in use.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;

    [ComVisible(false)]
    public interface ISearchView
    {
        void Clear();
        bool AddSavedSearchCriteria(bool bGlobal, SavedSearchCriteria sc, bool bDefault, bool bSelectIt);
        void RemoveSavedSearchCriteria(bool bGlobal, string name);

        void AddPhysicalAssetSearchableSchema(MDI_Identity identity, LocalizedPhysicalAssetSchema deviceLpass);
        void AddLogicalAssetSearchableSchema(LocalizedLogicalAssetSchema llass);
        ExtendedSearchCriteria GetCurrentSearchCriteria();

        void SetQueryProgressUIState(bool bFinding);
        bool GetQueryProgressUIState();

        SavedSearchCriteriaDisplayHelper[] GetSavedSearchCriteria(bool bGlobal);
        SavedSearchCriteria GetDefaultSavedSearchCriteria(out bool bGlobal);

        SearchFilterDescriptor[] GetSavedSearchFilters();
        void SetSavedSearchFilters(SearchFilterDescriptor[] filters);

        MDI_Identity[] GetCurrentPhysicalAssetProviders();
    }
}
