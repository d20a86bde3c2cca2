/*
 * A grid menu command whose execution does nothing. It supplies the close-menu caption and
 * description string ids and reports itself as enabled and visible.
 */
using DevExpress.Utils.Commands;
using DevExpress.Mobile.DataGrid;
using DevExpress.Mobile.DataGrid.Commands;
using DevExpress.Mobile.DataGrid.Localization;

namespace DevExpress.Mobile.DataGrid {
    public class CloseMenuCommand : GridCommand {
        public CloseMenuCommand(GridControl control)
            : base(control) {
        }
        public override void ForceExecute(ICommandUIState state) {
        }
        protected override void UpdateUIStateCore(ICommandUIState state) {
        }
        public override GridStringId MenuCaptionStringId {
            get { return GridStringId.MenuCmd_CloseMenu; }
        }
        public override GridStringId DescriptionStringId {
            get { return GridStringId.MenuCmd_CloseMenuDescription; }
        }
        /// <summary>
        /// Does not call the base method, so the empty UpdateUIStateCore is not reached from here,
        /// and the state is set to enabled and visible whatever the grid state.
        /// </summary>
        public override void UpdateUIState(ICommandUIState state) {
            state.Enabled = true;
            state.Visible = true;
        }
    }
}
