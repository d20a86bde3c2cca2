/*
 * Carries the kind of change reported by BeforeDataChanged and DataChanged.
 */
using System;
namespace DevExpress.Mobile.DataGrid {
	public class GridDataControllerDataChangedEventArgs : EventArgs {
		public GridDataControllerDataChangedType ChangeType { get; set; }
		public GridDataControllerDataChangedEventArgs() { }
	}
}
