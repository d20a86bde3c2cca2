// Stand-in for the grid's outside library (DevExpress.Utils.Commands), written from its callers in 001.
namespace DevExpress.Utils.Commands {
    public interface ICommandUIState {
        bool Enabled { get; set; }
        bool Visible { get; set; }
        bool Checked { get; set; }
        object EditValue { get; set; }
    }
    // The UI state of a command that carries one value of type T (e.g. the hit info of a tap).
    public class DefaultValueBasedCommandUIState<T> : ICommandUIState {
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool Checked { get; set; }
        public T Value { get; set; }
        public object EditValue { get { return Value; } set { Value = (T)value; } }
    }
}
