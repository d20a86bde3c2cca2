/*
 * Adapts a grid control to the gesture-handler service interface: each gesture and its data go
 * straight to the control's own gesture handler, and its boolean result comes back unchanged.
 */
using System;
using DevExpress.Mobile.Core;
using DevExpress.Mobile.Core.Services;
using DevExpress.Mobile.DataGrid;
using DevExpress.Mobile.DataGrid.Services;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Services.Implementation {
	public class GridGestureHandlerService : IGestureHandlerService {
		readonly GridControl control;
		public GridGestureHandlerService(GridControl control) {
			// A null control is rejected here rather than on the first gesture.
			if(control == null)
				throw new ArgumentNullException("control");
			this.control = control;
		}
		public bool HandleGesture(Gesture gesture, GestureData data) {
			return control.GestureHandler.HandleGesture(gesture, data);
		}
	}
}
