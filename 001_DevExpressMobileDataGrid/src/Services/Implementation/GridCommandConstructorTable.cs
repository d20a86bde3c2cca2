/*
 * Named dictionary type mapping each grid command id to a reflected constructor; it adds no
 * members.
 */
using System.Collections.Generic;
using DevExpress.Mobile.DataGrid.Commands;

namespace DevExpress.Mobile.DataGrid.Services.Implementation {
	public class GridCommandConstructorTable : System.Collections.Generic.Dictionary<GridCommandId, System.Reflection.ConstructorInfo> {
	}
}
