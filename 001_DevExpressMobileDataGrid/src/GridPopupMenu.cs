/*
 * Grid-specific popup menu types: a view that adds nothing to the core popup menu view, and an
 * item that carries a grid command id, which is None until set.
 */
using DevExpress.Mobile.Core;
using DevExpress.Mobile.DataGrid.Commands;
using DevExpress.Mobile.DataGrid.Localization;

namespace DevExpress.Mobile.DataGrid {
	public class GridPopupMenuView : Core.PopupMenuView {
		public GridPopupMenuView() {
		}
	}
	class GridPopupMenuItem : Core.PopupMenuItem {
		public GridCommandId CommandId { get; set; }
		public GridPopupMenuItem() {
			this.CommandId = GridCommandId.None;
		}
	}
}
