/*
 * Base for a grid row view that a virtualizer recycles rather than destroys. DisposeForReuse hides
 * the row, and AwakeForReuse shows it again, lets the subclass refresh, then rearranges the cells.
 * Cells sit inside a RowInternalContent child that does no layout of its own, so the row places it
 * explicitly: MoveRowToStart makes it fill the row, and MoveRowToDistance shifts it sideways.
 * Visibility goes through the native element once one is attached, and through the Forms IsVisible
 * flag before that. A row is selected when the provider's selected handle equals its RowHandle.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    public abstract class VirtualRowContainer : RowContainerBase, IVirtualizerAccess, ILayoutAccess, IVirtualRowContainerNativeAccess {
        private IVirtualRowContainerNativeElement nativeElement;
        private int rowHandle;
        /// <summary>
        /// Last size seen by OnSizeAllocated. A change in either dimension snaps the content back
        /// to the row's origin.
        /// </summary>
        Size previousSize;
        protected RowInternalContent InternalContent { get; set; }
        protected ISelectedRowHandleProvider SelectedRowHandleProvider { get; private set; }
        /// <summary>
        /// Compares handles, so selection follows whichever row handle this recycled view currently
        /// shows.
        /// </summary>
        protected bool IsSelected { get { return SelectedRowHandleProvider.SelectedRowHandle == rowHandle; } }

        protected abstract void AwakeForReuse();
        protected abstract void OnRowIndexChanged();
        public abstract void UpdateRowSelection();


        internal List<SwipeButton> SwipeButtons { get; set; }

        IVirtualRowContainerNativeElement NativeElement { get { return nativeElement; } }
        public int RowHandle {
            get { return rowHandle; }
            set {
                // Assigning the same handle again does not call OnRowIndexChanged.
                if (rowHandle != value) {
                    rowHandle = value;
                    OnRowIndexChanged();
                }
            }
        }
        public bool IsHidden {
            // Without a native element the row is hidden as a plain Forms view.
            get { return NativeElement != null ? NativeElement.IsHidden : !IsVisible; }
            set {
                if (NativeElement != null)
                    NativeElement.IsHidden = value;
                else
                    IsVisible = !value;
            }
        }
        public VirtualRowContainer(IRowContentProvider rowContentProvider, int rowHandle, ISelectedRowHandleProvider selectedRowHandleProvider) : base(rowContentProvider) {
            SwipeButtons = new List<SwipeButton>();

            this.rowHandle = rowHandle;
            InternalContent = new RowInternalContent();
            // The content must be a child before MoveRowToStart lays it out at 0,0 with the row's
            // current bounds.
            Children.Add(InternalContent);
            MoveRowToStart();
            SelectedRowHandleProvider = selectedRowHandleProvider;
            BackgroundColor = CurrentTheme.CellCustomizer.BorderColor;

            // The constructor assigns the field directly rather than through RowHandle, so this
            // call tells the subclass the first handle.
            OnRowIndexChanged();
            RecreateLayout();
            IsClippedToBounds = true;
            // Records the starting size so a later allocation with a different size triggers
            // MoveRowToStart.
            previousSize = Bounds.Size;
        }
        protected override GridCellInfo GetCellInfoByPositionCore(double x) {
            // Swipe buttons are checked before the regular cells, so a position over a button
            // yields a GridCellInfo with -1 as its first argument and the button as its view.
            foreach (var child in SwipeButtons)
                if (CellInfoHelper.CheckPositionInChild(x, child, child.X, child.ActualWidth))
                    return new GridCellInfo(-1, child, null, child.Bounds);
            return base.GetCellInfoByPositionCore(x);
        }

        bool IVirtualizerAccess.IsDisposed { get; set; }
        void IVirtualizerAccess.DisposeForReuse() {
            // Recycling only hides the row. Its handle, children and content offset stay as they
            // were.
            IsHidden = true;
        }
        void IVirtualizerAccess.AwakeForReuse() {
            IsHidden = false;
            // The subclass refreshes its content before ArrangeChildren places the cells.
            AwakeForReuse();
            ArrangeChildren();
        }
        void IVirtualizerAccess.UpdateLayout() {
            UpdateLayout();
        }

        Rectangle ILayoutAccess.Bounds { get; set; }

        IVirtualRowContainerNativeElement IVirtualRowContainerNativeAccess.NativeElement {
            get { return NativeElement; }
            set { nativeElement = value; }
        }
        internal override void UpdateTheme() {
            BackgroundColor = CurrentTheme.HeaderCustomizer.BorderColor;
            RecreateLayout();
        }
        protected override void AddChildToContent(View item) {
            InternalContent.Children.Add(item);
        }
        protected override void RemoveChildFromContent(View item) {
            InternalContent.Children.Remove(item);
        }
        protected override void ClearChildren() {
            // Clears the ScrollView's children as well as the cells held in InternalContent.
            ScrollView.Children.Clear();
            InternalContent.Children.Clear();
        }
        protected override void OnSizeAllocated(double width, double height) {
            base.OnSizeAllocated(width, height);
            // Any horizontal offset from MoveRowToDistance is lost when the size changes.
            if (previousSize.Width != width || previousSize.Height != height) {
                previousSize = new Size(width, height);
                MoveRowToStart();
            }
        }
        public void MoveRowToDistance(double distance) {
            // The shift adds to the current X, so calls accumulate: starting at 0, calls with 20
            // and then -5 leave the content at X 15.
            var bounds = InternalContent.Bounds;
            InternalContent.Layout(new Rectangle(bounds.X + distance, bounds.Y, bounds.Width, bounds.Height));
        }
        public void MoveRowToStart() {
            // Uses the row's own Bounds size, so before the first allocation the content gets
            // whatever size Bounds holds then.
            InternalContent.Layout(new Rectangle(0, 0, Bounds.Width, Bounds.Height));
        }
    }

    /// <summary>
    /// Holds a row's cells. Its empty layout and invalidation overrides leave all placement to the
    /// row's explicit Layout calls.
    /// </summary>
    public class RowInternalContent : Layout<View> {
        protected override void LayoutChildren(double x, double y, double width, double height) {

        }
        protected override void InvalidateLayout() { }
        protected override void InvalidateMeasure() { }
    }
}
