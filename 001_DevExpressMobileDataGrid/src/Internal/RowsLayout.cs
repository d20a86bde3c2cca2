/*
 * Hosts the virtualized row containers and positions them itself at per-row recorded bounds, since
 * the framework LayoutChildren override does nothing. The virtualizer opens a batch, records each
 * row's bounds through LayoutRow, then commits; committing adds new rows as children and lays out
 * every child. Its measured size is the content size the virtualizer sets.
 */
using DevExpress.Mobile.Core;
using DevExpress.Mobile.DataGrid.Theme;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class RowsLayout : Layout<VirtualRowContainer>, IRowsLayout {
        /// <summary>
        /// On Windows Phone, content taller than this is reported at this height.
        /// </summary>
        const double WindowsPhoneMaxSize = 462000d;
        readonly List<VirtualRowContainer> batchedRows;
        Size contentSize;
        bool locked;
        bool childrenUpdateInProcess;
        /// <summary>
        /// Incremented per batch; the lock is released only by the layout of the latest batch.
        /// </summary>
        long lastBatchNumber;

        public event EventHandler ContentSizeUpdated;

        public bool IsLocked { get { return locked; } }

        public RowsLayout(ActionDispatcher actionDispatcher) {
            this.BackgroundColor = ThemeManager.Theme.CellCustomizer.BorderColor;
            batchedRows = new List<VirtualRowContainer>();
        }

        View IRowsLayout.ContentView {
            get { return this.GetParentView() as View; }
        }
        Size IRowsLayout.ContentSize {
            get {
                if(contentSize.Height > WindowsPhoneMaxSize && PlatformHelper.Platform == PlatformHelper.Platforms.WinPhone)
                    return new Size(contentSize.Width, WindowsPhoneMaxSize);
                return contentSize;
            }
            // An equal size raises nothing; a change raises ContentSizeUpdated.
            set {
                if(!contentSize.Equals(value)) {
                    contentSize = value;
                    if(ContentSizeUpdated != null)
                        ContentSizeUpdated(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Discards rows recorded but never committed.
        /// </summary>
        void IRowsLayout.OpenBatch() {
            batchedRows.Clear();
            lastBatchNumber++;
        }

        /// <summary>
        /// Works on a copy of the rows and the current batch number. An empty batch does nothing
        /// and leaves IsLocked unchanged.
        /// </summary>
        void IRowsLayout.CommitBatch() {
            if(batchedRows.Count > 0) {
                var rows = new List<VirtualRowContainer>(batchedRows);
                var batchNum = lastBatchNumber;
                ActualLayout(rows, batchNum);
            }
        }

        /// <summary>
        /// Records the target bounds and queues the row; nothing moves until commit.
        /// </summary>
        void IRowsLayout.LayoutRow(VirtualRowContainer row, Rectangle rect) {
            ((ILayoutAccess)row).Bounds = rect;
            batchedRows.Add(row);
        }
        void IRowsLayout.RemoveRow(VirtualRowContainer row) {
            Children.Remove(row);
        }
        void IRowsLayout.Clear() {
            Children.Clear();
        }

        /// <summary>
        /// IsLocked stays true during the work, and the virtualizer skips its provider callbacks
        /// meanwhile. Children missing from the batch are not removed, and every child, not just
        /// batched ones, is laid out at its recorded bounds.
        /// </summary>
        void ActualLayout(IReadOnlyList<VirtualRowContainer> rows, long batchNumber) {
            locked = true;
            childrenUpdateInProcess = true;
            for(int i = 0; i < rows.Count; i++) {
                var row = rows[i];
                if(!Children.Contains(row))
                    Children.Add(row);
            }
            childrenUpdateInProcess = false;
            InvalidateLayout();
            LayoutChildren();
            if(batchNumber == lastBatchNumber) {
                locked = false;
            }
        }
        void LayoutChildren() {
            // Skipped while children are being added.
            if(childrenUpdateInProcess)
                return;
            int count = Children.Count;
            for(int i = 0; i < count; i++) {
                var child = Children[i];
                var bounds = ((ILayoutAccess)child).Bounds;
                bounds = new Rectangle(bounds.X + 0, bounds.Y + 0, bounds.Width, bounds.Height);
                child.Layout(bounds);
            }
        }
        protected override void LayoutChildren(double x, double y, double width, double height) {

        }
        /// <summary>
        /// Requests the uncapped content size whatever the constraints.
        /// </summary>
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint) {
            return new SizeRequest(contentSize);
        }

        /// <summary>
        /// Reapplies the theme's border color and has each row container update its theme.
        /// </summary>
        internal void UpdateTheme() {
            this.BackgroundColor = ThemeManager.Theme.CellCustomizer.BorderColor;
            foreach(var item in this.Children) {
                item.UpdateTheme();
            }
        }
    }
}
