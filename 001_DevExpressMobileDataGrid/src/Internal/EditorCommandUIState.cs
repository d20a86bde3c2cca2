/*
 * Holds an editor command's UI state as plain settable values. Enabled and Visible start true,
 * Checked starts false and EditValue starts null. All of them are virtual so subclasses can
 * override them.
 */
using DevExpress.Utils.Commands;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class EditorCommandUIState : ICommandUIState {
        bool isEnabled = true;
        bool isVisible = true;
        bool isChecked = false;

        public EditorCommandUIState() { }
        public virtual bool Enabled { get { return isEnabled; } set { isEnabled = value; } }
        public virtual bool Visible { get { return isVisible; } set { isVisible = value; } }
        public virtual bool Checked { get { return isChecked; } set { isChecked = value; } }
        public virtual object EditValue { get; set; }
    }
}
