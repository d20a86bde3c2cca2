/*
 * Builds the dark theme by filling each customizer slot of ThemeBase with its dark implementation,
 * fifteen in all, and names the theme "Dark" through GetThemeName. The base constructor runs
 * first, so every slot assigned here ends up holding the dark customizer, whatever the base
 * constructor set.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class DarkTheme : ThemeBase {
        public DarkTheme()
            : base() {
            // Each assignment creates a new customizer, so two DarkTheme instances never share
            // customizer objects.
            CellCustomizer = new DarkCellCustomizer();
            HeaderCustomizer = new DarkHeaderCustomizer();
            TotalSummaryCustomizer = new DarkTotalSummaryCustomizer();
            GroupCustomizer = new DarkGroupCustomizer();
            EditorCustomizer = new DarkEditorCustomizer();
            FilterPanelCustomizer = new DarkFilterPanelCustomizer();
            GridControlCustomizer = new DarkGridControlCustomizer();
            AutoFilterPanelCustomizer = new DarkAutoFilterPanelCustomizer();
            NewItemRowCustomizer = new DarkNewItemRowCustomizer();
            IOSRefreshCustomizer = new DarkIOSRefreshCustomizer();
            AndroidRefreshCustomizer = new DarkAndroidRefreshCustomizer();
            LoadMoreViewCustomizer = new DarkLoadMoreViewCustomizer();
            ColumnChooserCustomizer = new DarkColumnChooserCustomizer();
            DialogFormCustomizer = new DarkDialogFormCustomizer();
            SaveCancelButtonsPanelCustomizer = new DarkSaveCancelButtonsPanelCustomizer();
        }
        /// <summary>
        /// Returns the fixed name "Dark" in place of the base implementation.
        /// </summary>
        protected override string GetThemeName() {
            return "Dark";
        }
    }
}
