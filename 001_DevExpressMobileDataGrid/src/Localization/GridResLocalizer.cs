/*
 * Loads the data grid's localized strings from the LocalizationRes resources embedded in this
 * assembly, with a GridLocalizer handed to the XtraResXLocalizer base.
 */
using DevExpress.Utils.Localization;
using System.Reflection;
using System.Resources;

namespace DevExpress.Mobile.DataGrid.Localization {
    public class GridResLocalizer : XtraResXLocalizer<GridStringId> {
        public GridResLocalizer() : base(new GridLocalizer()) { }

        protected override ResourceManager CreateResourceManagerCore() {
            return new ResourceManager("DevExpress.Mobile.DataGrid.LocalizationRes", typeof(GridResLocalizer).GetTypeInfo().Assembly);
        }
    }
}
