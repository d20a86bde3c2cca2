/*
 * Shows an in-place edit row over the grid. OpenEditRow configures the shared content provider,
 * builds an EditRowContainer for the row and cell, adds it as a child and gives it input.
 * CloseEditRow removes it again. Its position comes from a rectangle stored by SetEditRowBounds,
 * which each layout pass shifts by the origin the pass supplies. The layout itself is marked
 * input-transparent.
 */
using Xamarin.Forms;
using DevExpress.Mobile.Core;
using DevExpress.Mobile.DataGrid.Theme;
using System.Collections.Generic;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class EditRowLayout : Layout<VirtualRowContainer> {
        readonly EditRowContentProvider editRowContentProvider;
        readonly ISelectedRowHandleProvider selectedRowHandleProvider;
        EditRowContainer editRowContainer;
        Rectangle editRowBounds;

        public EditRowContainer EditRowContainer {
            get { return editRowContainer; }
        }

        public EditRowLayout(EditRowContentProvider editRowContentProvider, ISelectedRowHandleProvider selectedRowHandleProvider) {
            this.editRowContentProvider = editRowContentProvider;
            this.selectedRowHandleProvider = selectedRowHandleProvider;
            this.InputTransparent = true;
        }

        protected override void LayoutChildren(double x, double y, double width, double height) {
            if(this.editRowContainer != null) {
                // Stored bounds are relative to this layout's content area. Example: stored
                // (0,120,300,40) with x=0, y=10 gives (0,130,300,40).
                var bounds = new Rectangle(editRowBounds.X + x, editRowBounds.Y + y, editRowBounds.Width, editRowBounds.Height);
                // The same rectangle is also written through ILayoutAccess, so the container's
                // recorded bounds match the ones it was laid out at.
                editRowContainer.Layout(bounds);
                ((ILayoutAccess)editRowContainer).Bounds = bounds;
            }
        }

        /// <summary>
        /// Only stores the rectangle; nothing moves until the next LayoutChildren pass.
        /// </summary>
        public void SetEditRowBounds(Rectangle bounds) {
            this.editRowBounds = bounds;
        }

        /// <summary>
        /// The provider's values container and editing row handle are set before the container is
        /// built, so the new EditRowContainer is created against them. The field is overwritten
        /// without removing an earlier container from Children; CloseEditRow removes only the one
        /// the field currently holds.
        /// </summary>
        public void OpenEditRow(int rowHandle, int cellIndex, EditValuesContainer valuesContainer) {
            editRowContentProvider.ValuesContainer = valuesContainer;
            editRowContentProvider.EdititngRowHandle = rowHandle;
            this.editRowContainer = new EditRowContainer(editRowContentProvider, rowHandle, selectedRowHandleProvider, cellIndex);
            this.Children.Add(editRowContainer);
            editRowContainer.ForceLayout();
            editRowContainer.TakeInput();
        }

        public void CloseEditRow() {
            // Returns without effect when no edit row is open.
            if(editRowContainer == null)
                return;

            this.Children.Remove(editRowContainer);
            this.editRowContainer = null;
        }
    }
}
