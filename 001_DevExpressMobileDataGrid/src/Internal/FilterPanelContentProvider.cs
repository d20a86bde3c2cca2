/*
 * Feeds the grid's filter panel with the row height and the filter's active flag, lets it clear
 * the filter, and builds the text shown for the current filter expression. When an active
 * GridStringId localizer exists, that text comes from the localizing criteria processor; otherwise
 * it comes from the expression's ToString. Bracketed field names are then swapped for column
 * captions, and # marks are turned into quotes. RegisterDelegate must run before SetRowHeight or
 * UpdateContent, because both call the delegate without a null check.
 */
using System;
namespace DevExpress.Mobile.DataGrid.Internal {
    public class IsFilterActiveChangedEventArgs : EventArgs {
        public bool IsFilterActive { get; set; }
        public IsFilterActiveChangedEventArgs(bool isFilterActive) {
            IsFilterActive = isFilterActive;
        }
    }
    public class FilterPanelContentProvider : IFilterPanelContentProvider {
        double rowHeight;
        IFilterPanelContentProviderDelegate providerDelegate;
        GridFilter gridFilter;
        readonly GridColumnCollection columns;
        public FilterPanelContentProvider(double rowHeight, GridFilter gridFilter, GridColumnCollection columns) {
            this.rowHeight = rowHeight;
            this.gridFilter = gridFilter;
            this.columns = columns;
        }
        public void SetRowHeight(double rowHeight) {
            this.rowHeight = rowHeight;
            providerDelegate.RearrangeContent();
        }
        public void UpdateContent() {
            providerDelegate.UpdateContent();
        }
        #region IFilterPanelContentProvider implementation
        double IFilterPanelContentProvider.RowHeight {
            get { return rowHeight; }
        }
        bool IFilterPanelContentProvider.IsFilterActive {
            get {
                return gridFilter.IsActive;
            }
            set {
                // Writes only when the value differs, so assigning the current state leaves
                // gridFilter untouched.
                if(gridFilter.IsActive != value)
                    gridFilter.IsActive = value;
            }
        }
        string IFilterPanelContentProvider.GetFilterText() {
            string filterText = object.Equals(gridFilter.ActualFilterExpression, null)
                ? string.Empty : ReplaceFieldNamesWithColumnTitles(GetFilterDisplayText());
            // The longer marker is replaced first. Replacing # first would turn "##ToString#" into
            // "''ToString'" instead of a single quote.
            if(filterText != string.Empty) {
                filterText = filterText.Replace("##ToString#", "'");
                filterText = filterText.Replace("#", "'");
            }
            return filterText;
        }
        string GetFilterDisplayText() {
            string result = gridFilter.ActualFilterExpression.ToString();
            var localizer = DevExpress.Utils.Localization.XtraLocalizer<Localization.GridStringId>.Active;
            if(localizer != null)
                result = DevExpress.Data.Filtering.Helpers.LocalaizableCriteriaToStringProcessorCore.Process(
                    new FilterNameSource(localizer), gridFilter.ActualFilterExpression);
            return result;
        }
        void IFilterPanelContentProvider.RegisterDelegate(IFilterPanelContentProviderDelegate providerDelegate) {
            this.providerDelegate = providerDelegate;
        }
        void IFilterPanelContentProvider.ClearFilter() {
            gridFilter.ClearFilter();
        }
        #endregion
        string ReplaceFieldNamesWithColumnTitles(string text) {
            // Goes through the columns one by one, replacing each "[FieldName]" with
            // "[ActualCaption]". For example, "[Price] > 5" becomes "[Unit Price] > 5" for a
            // column whose caption is "Unit Price".
            for(int i = columns.Count, j = 0; j < i; j++) {
                text = text.Replace("[" + columns[j].FieldName + "]",
                          "[" + columns[j].ActualCaption + "]");
            }
            return text;
        }
    }
}
