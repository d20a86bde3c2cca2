/*
 * Wraps another command factory and forwards each command request to it, so a subclass can
 * override CreateCommand for chosen ids and let the rest pass through.
 */
using System;
using DevExpress.Mobile.DataGrid;
using DevExpress.Mobile.DataGrid.Commands;

namespace DevExpress.Mobile.DataGrid.Services {
	public class GridCommandFactoryServiceWrapper : IGridCommandFactoryService {
		readonly IGridCommandFactoryService service;
		public GridCommandFactoryServiceWrapper(IGridCommandFactoryService service) {
			if(service == null)
				throw new ArgumentNullException("service");
			this.service = service;
		}
		public IGridCommandFactoryService Service { get { return service; } }
		/// <summary>
		/// Virtual hook: the base version returns whatever the wrapped factory builds for the id.
		/// </summary>
		public virtual GridCommand CreateCommand(GridCommandId id) {
			return Service.CreateCommand(id);
		}
	}
}
