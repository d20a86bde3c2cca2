/*
 * Virtualizes grid rows. Only rows whose slot lies in the viewport, widened by a set number of
 * rows on each side, get containers; containers that leave the range are pooled by type and
 * reused. Size and offset arrive through IScrollViewDelegate, and refreshes are queued on an
 * ActionDispatcher. ViewportWasUpdated asks a flat or grouped content strategy, chosen by group
 * count, which items are visible, then hands their containers and bounds to the rows layout in one
 * batch. Every row takes row 0's height, so a position is its visible index times that height.
 */
using Xamarin.Forms;
using DevExpress.Mobile.Core;
using DevExpress.Mobile.DataGrid.Internal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class RowVirtualizer : IScrollViewDelegate, IRowContentProviderDelegate, IHitTestAccess {
        readonly IRowContentProvider rowContentProvider;
        readonly IRowsLayout rowsLayout;
        /// <summary>
        /// Kept in the same order as the strategy's visible items; ContentArranged and
        /// ContentUpdated pair visibleRows[i] with items[i].
        /// </summary>
        readonly List<VirtualRowContainer> visibleRows;
        readonly RowVirtualizerCache rowCache;

        /// <summary>
        /// Replaced only by CreateContentStrategy, and only when the grouped/flat state changes.
        /// </summary>
        ContentStrategy contentStrategy;

        Size viewSize;
        Size contentSize;
        Point viewOffset;

        /// <summary>
        /// Set while ViewportWasUpdated places rows, so provider callbacks raised by that work are
        /// ignored instead of relaying out mid-update.
        /// </summary>
        bool blockUpdateReentrancy;
        /// <summary>
        /// True from the moment a cache-dropping rebuild is queued until it runs; while set,
        /// viewport refreshes and further invalidations are skipped.
        /// </summary>
        bool contentInvalidated = false;
        /// <summary>
        /// Merges plain refresh requests so at most one is queued at a time.
        /// </summary>
        bool updateEnqueued = false;
        bool allowGroupCollapse = false;
        /// <summary>
        /// Number of extra rows kept materialized on each side of the viewport.
        /// </summary>
        int rangeInlfateFactor;
        ISelectedRowHandleProvider selectedRowHandleProvider;
        ActionDispatcher actionDispatcher;
        /// <summary>
        /// These two track a scroll this object requested through ScrolledTo, so SetOffset can
        /// raise ScrollingFinished once the view reaches the requested Y.
        /// </summary>
        bool isInternalScrollingProcess;
        double internalScrollingRequiredOffset;

        /// <summary>
        /// Viewport edges in content coordinates, derived from the current offset and size.
        /// </summary>
        double Top { get { return viewOffset.Y; } }
        double Bottom { get { return viewOffset.Y + viewSize.Height; } }
        double Left { get { return viewOffset.X; } }
        double Right { get { return viewOffset.X + viewSize.Width; } }

        internal RowVirtualizerCache RowCache {
            get { return rowCache; }
        }

        public Size ViewSize {
            get {
                return viewSize;
            }
            // A new size resizes the strategy's slot pool and re-estimates content size, then
            // refreshes rows at once rather than through the queue, unless a pending rebuild will
            // refresh anyway.
            set {
                if(viewSize != value) {
                    viewSize = value;
                    contentStrategy.ReallocBuffers(viewSize);
                    UpdateContentSize();
                    if(!contentInvalidated)
                        ViewportWasUpdated(false);
                }
            }
        }

        public Point ViewOffset {
            get {
                return viewOffset;
            }
            // Scrolling queues a refresh that keeps caches; ViewOffsetChanged fires right away,
            // before rows are repositioned.
            set {
                if(viewOffset != value) {
                    viewOffset = value;
                    Invalidate(false, false);
                    RaiseViewOffsetChanged();
                }
            }
        }

        public IReadOnlyList<VirtualRowContainer> VisibleRows {
            get { return visibleRows; }
        }

        public bool AllowGroupCollapse {
            get { return allowGroupCollapse; }
            // A change queues a refresh with refreshGroups, so shown group rows update their
            // collapse state.
            set {
                if(allowGroupCollapse == value)
                    return;
                allowGroupCollapse = value;
                Invalidate(false, true);
            }
        }

        /// <summary>
        /// The strategy is built while viewSize is still zero, so its slot pool stays empty until
        /// ViewSize is first set.
        /// </summary>
        public RowVirtualizer(ActionDispatcher dispatcher, IRowContentProvider rowContentProvider, IRowsLayout rowsLayout, ISelectedRowHandleProvider selectedRowHandleProvider, int expandVisibleRange) {
            visibleRows = new List<VirtualRowContainer>();
            rowCache = new RowVirtualizerCache();
            this.rowContentProvider = rowContentProvider;
            this.rowContentProvider.RegisterDelegate(this);
            this.rowsLayout = rowsLayout;
            this.selectedRowHandleProvider = selectedRowHandleProvider;
            this.rangeInlfateFactor = expandVisibleRange;
            this.actionDispatcher = dispatcher;
            CreateContentStrategy();
            UpdateContentSize();
        }

        public EventHandler ViewOffsetChanged;
        public event EventHandler ScrollingFinished;

        void RaiseScrollingFinished() {
            if(ScrollingFinished != null) {
                ScrollingFinished(this, EventArgs.Empty);
            }
        }

        #region IScrollViewDelegate

        event EventHandler<ScrolledToEventArgs> scrolledToEvent;

        event EventHandler<ScrolledToEventArgs> IScrollViewDelegate.ScrolledTo { add { scrolledToEvent += value; } remove { scrolledToEvent -= value; } }
        void IScrollViewDelegate.SetOffset(Point offset) {
            ViewOffset = offset;
            if(isInternalScrollingProcess) {
                // Arrival means landing within 0.1 of the requested Y, both bounds exclusive.
                // Example: a request for 500 finishes at 499.95 but not at 499.9.
                if(internalScrollingRequiredOffset < offset.Y + 0.1 && internalScrollingRequiredOffset > offset.Y - 0.1) {
                    isInternalScrollingProcess = false;
                    internalScrollingRequiredOffset = 0;
                    RaiseScrollingFinished();
                }
            }
        }
        void IScrollViewDelegate.SetSize(Size size) {
            ViewSize = size;
        }

        #endregion

        #region IRowContentProviderDelegate

        /// <summary>
        /// A hard drop queues a full rebuild. Otherwise, unless a rebuild is already pending,
        /// existing containers are refreshed in place with AwakeForReuse, without relayout.
        /// </summary>
        void IRowContentProviderDelegate.ContentInvalidated(bool hardDropCaches, bool softDropCaches) {
            if(hardDropCaches) {
                Invalidate(hardDropCaches, false);
            } else if(!contentInvalidated) {
                for(int i = 0; i < visibleRows.Count; i++)
                    ((IVirtualizerAccess)visibleRows[i]).AwakeForReuse();
            }
        }

        /// <summary>
        /// Re-estimates size, recomputes bounds for the current items, and relays out each shown
        /// container at the bounds of the item at the same index. Skipped while the rows layout is
        /// locked in a batch or rows are being placed.
        /// </summary>
        void IRowContentProviderDelegate.ContentArranged() {
            if(rowsLayout.IsLocked || blockUpdateReentrancy)
                return;

            UpdateContentSize();
            contentStrategy.SetItemsBounds();

            IReadOnlyList<ItemLayout> items = contentStrategy.VisibleItems;
            if(visibleRows != null) {
                for(int i = 0; i < visibleRows.Count; i++) {
                    rowsLayout.LayoutRow(visibleRows[i], items[i].Bounds);
                    ((IVirtualizerAccess)visibleRows[i]).UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Performs the same resize and relayout as ContentArranged, under the same guards.
        /// </summary>
        void IRowContentProviderDelegate.ContentUpdated() {
            if(rowsLayout.IsLocked || blockUpdateReentrancy)
                return;

            UpdateContentSize();
            contentStrategy.SetItemsBounds();

            IReadOnlyList<ItemLayout> items = contentStrategy.VisibleItems;
            if(visibleRows != null) {
                for(int i = 0; i < visibleRows.Count; i++) {
                    rowsLayout.LayoutRow(visibleRows[i], items[i].Bounds);
                    ((IVirtualizerAccess)visibleRows[i]).UpdateLayout();
                }
            }
        }

        #endregion

        #region IHitTestAccess

        /// <summary>
        /// Points outside the content, or any point when no rows are shown, give null. The row is
        /// found arithmetically from the first shown row's Y. Example: row height 40, first row at
        /// Y=400, point Y=530 gives (530-400)/40 = 3.25, truncated to index 3.
        /// </summary>
        GridHitInfo IHitTestAccess.HitTest(Point location) {
            if(location.Y < 0 || location.X < 0 || location.X >= contentSize.Width || location.Y >= contentSize.Height) {
                return null;
            }

            if(visibleRows.Count <= 0) {
                return null;
            }
            double rowHeight = GetRowHeight();
            int rowHandleIndex = (int)((location.Y - visibleRows[0].Y) / rowHeight);

            if(VisibleRows.Count <= rowHandleIndex) {
                return null;
            }

            // The cast truncates toward zero, so a point less than one row above the first shown
            // row still maps to index 0; only points further up are negative.
            if(rowHandleIndex < 0) {
                return null;
            }

            VirtualRowContainer rowContainer = VisibleRows[rowHandleIndex];

            // Coordinates are reported against the rows layout's parent view; a GroupRowContainer
            // marks the hit as a group row.
            return new GridHitInfo(rowsLayout.ContentView,
                location,
                rowContainer.RowHandle,
                rowContainer.GetCellInfoByPosition(location.X),
                rowContainer,
                (rowContainer is GroupRowContainer) ? GridElementType.GroupRow : GridElementType.Data);
        }

        #endregion

        /// <summary>
        /// An existing strategy of the right kind is kept along with its slot pool; a new one is
        /// sized to the current view at once.
        /// </summary>
        void CreateContentStrategy() {
            if(rowContentProvider.GroupCount > 0) {
                if(!(contentStrategy is GroupedContentStrategy)) {
                    contentStrategy = new GroupedContentStrategy(rowContentProvider, rangeInlfateFactor);
                    contentStrategy.ReallocBuffers(viewSize);
                    UpdateContentSize();
                }
            } else if(!(contentStrategy is FlatContentStrategy)) {
                contentStrategy = new FlatContentStrategy(rowContentProvider, rangeInlfateFactor);
                contentStrategy.ReallocBuffers(viewSize);
                UpdateContentSize();
            }
        }

        /// <summary>
        /// The pending-scroll flags are set only when a listener exists, so ScrollingFinished can
        /// follow only a request that was delivered.
        /// </summary>
        void RaiseScrolledTo(Point offset) {
            if(scrolledToEvent != null) {
                this.isInternalScrollingProcess = true;
                this.internalScrollingRequiredOffset = offset.Y;
                scrolledToEvent(this, new ScrolledToEventArgs(offset));
            }

        }

        void RaiseViewOffsetChanged() {
            if(ViewOffsetChanged != null)
                ViewOffsetChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called only from the queued cache-dropping rebuild; pooled and shown containers are
        /// forgotten and every child leaves the rows layout.
        /// </summary>
        void DropAll() {
            rowCache.Clear();
            visibleRows.Clear();
            rowsLayout.Clear();
        }

        void UpdateContentSize() {
            contentSize = contentStrategy.EstimateContentSize();
            rowsLayout.ContentSize = contentSize;
        }

        /// <summary>
        /// Row 0's height stands for all rows, clamped to at least 1 so hit testing never divides
        /// by zero.
        /// </summary>
        double GetRowHeight() {
            double height = rowContentProvider.GetRowHeight(0);
            return Math.Max(height, 1);
        }

        /// <summary>
        /// Core refresh. The strategy first recomputes visible items. Previously shown containers
        /// are then matched to new items by row handle, or disposed and pooled if their row left
        /// the range. Finally items are walked in order: matched containers are kept, others get a
        /// pooled container of the right type or a new one, and all are placed in a single layout
        /// batch.
        /// </summary>
        void ViewportWasUpdated(bool refreshGroups) {
            if(rowsLayout.IsLocked || blockUpdateReentrancy || contentInvalidated)
                return;

            // The strategy invalidates and refills its slots here, so the handle lookups below see
            // the new range.
            contentStrategy.Update(new RangeD(Top, Bottom));

            // Blocks provider callbacks triggered by the container work below until the batch is
            // committed.
            blockUpdateReentrancy = true;
            for(int i = 0; i < visibleRows.Count; i++) {
                var container = visibleRows[i];
                ItemLayout layout = contentStrategy.FindLayoutByHandle(container.RowHandle);
                // A row whose handle is no longer among the items is recycled.
                if(ItemLayout.IsNullOrInvalid(layout)) {
                    var vr = (IVirtualizerAccess)container;
                    vr.DisposeForReuse();
                    vr.IsDisposed = true;
                    rowCache.Push(container);
                } else {
                    // Linking the container to its new item lets the second loop keep it instead
                    // of building another.
                    layout.RowContainer = container;
                }
            }

            // Rebuilt from the items so the list ends in item order.
            visibleRows.Clear();
            rowsLayout.OpenBatch();

            IReadOnlyList<ItemLayout> items = contentStrategy.VisibleItems;
            for(int i = 0; i < items.Count; i++) {
                var item = items[i];
                // Strategies fill slots from index 0 onward, so valid items form a prefix and the
                // first invalid one ends the walk.
                if(!item.IsValid)
                    break;
                if(item.RowContainer != null) {
                    visibleRows.Add(item.RowContainer);

                    var groupContainer = item.RowContainer as GroupRowContainer;
                    if(groupContainer != null) {
                        // Kept group rows refresh their content only when asked, such as after
                        // AllowGroupCollapse changes.
                        if(refreshGroups)
                            groupContainer.UpdateContent(AllowGroupCollapse, item.IsCollapsed);
                    }
                } else {
                    // The pool is keyed by exact runtime type, so group and data containers are
                    // never handed out for each other.
                    VirtualRowContainer rowContainer = item.IsGroup ? rowCache.Pop<GroupRowContainer>() : rowCache.Pop<RowContainer>();
                    if(rowContainer != null) {
                        rowContainer.RowHandle = item.RowHandle;
                        var vr = (IVirtualizerAccess)rowContainer;
                        if(item.IsGroup) {
                            ((GroupRowContainer)rowContainer).UpdateContent(AllowGroupCollapse, item.IsCollapsed);
                        }
                        vr.AwakeForReuse();
                        // A reused container gets its new handle and is woken before it is laid
                        // out.
                        vr.IsDisposed = false;
                    } else if(item.IsGroup) {
                        rowContainer = new GroupRowContainer(rowContentProvider, item.RowHandle, selectedRowHandleProvider, AllowGroupCollapse, item.IsCollapsed);
                    } else {
                        rowContainer = new RowContainer(rowContentProvider, item.RowHandle, selectedRowHandleProvider);
                    }
                    item.RowContainer = rowContainer;
                    visibleRows.Add(rowContainer);
                }

                rowsLayout.LayoutRow(item.RowContainer, item.Bounds);
            }

            rowsLayout.CommitBatch();

            blockUpdateReentrancy = false;
        }

        /// <summary>
        /// Linear search over shown rows; null when the row has no container right now.
        /// </summary>
        internal VirtualRowContainer GetRowByRowHandle(int rowHandle) {
            foreach(VirtualRowContainer container in visibleRows) {
                if(container.RowHandle == rowHandle)
                    return container;
            }
            return null;
        }

        /// <summary>
        /// Queues work on the dispatcher instead of doing it now. A cache-dropping request sets
        /// contentInvalidated, which makes every later call return early until the rebuild runs.
        /// The rebuild re-estimates size, discards all containers, re-picks the strategy and
        /// refreshes. A plain request is ignored while another is already queued, so a burst of
        /// offsets yields one refresh.
        /// </summary>
        public void Invalidate(bool dropCaches, bool refreshGroups) {
            if(!contentInvalidated) {
                if(dropCaches) {
                    this.contentInvalidated = true;
                    this.actionDispatcher.Equeue(() => {
                        UpdateContentSize();
                        DropAll();
                        CreateContentStrategy();
                        // Cleared before ViewportWasUpdated, which returns early while the flag is
                        // set.
                        contentInvalidated = false;
                        ViewportWasUpdated(refreshGroups);
                    });
                } else {
                    if(!updateEnqueued) {
                        this.updateEnqueued = true;
                        this.actionDispatcher.Equeue(() => {
                            UpdateContentSize();
                            ViewportWasUpdated(refreshGroups);
                            // Cleared only after the refresh, so requests made during it are
                            // absorbed as well.
                            this.updateEnqueued = false;
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Returns the smallest vertical delta that brings the row fully into view, or NaN when it
        /// already is. Example: row height 40, viewport 200–600: a row at 640 gives 680-600 = +80,
        /// a row at 120 gives -80. A NaN location from the strategy also yields NaN.
        /// </summary>
        public double CalculateOffsetForScrollingToRow(int rowHandle) {
            double rowLocation = contentStrategy.GetRowLocation(rowHandle);
            double rowBottomLocation = rowLocation + GetRowHeight();

            double offset = double.NaN;
            if(rowLocation < Top) {
                offset = rowLocation - Top;
            } else if(rowBottomLocation > Bottom) {
                offset = rowBottomLocation - Bottom;
            }
            return offset;
        }

        /// <summary>
        /// Requests the scroll through ScrolledTo rather than setting ViewOffset; the offset
        /// changes when the scroll view reports back through SetOffset.
        /// </summary>
        public void ScrollToRow(int rowHandle) {
            double offset = CalculateOffsetForScrollingToRow(rowHandle);
            if(!double.IsNaN(offset)) {
                RaiseScrolledTo(ViewOffset.Offset(0, offset));
            }
        }

        /// <summary>
        /// Refreshes each shown container's internal layout without moving or replacing any.
        /// </summary>
        public void UpdateRowsLayout() {
            if(visibleRows != null) {
                for(int i = 0; i < visibleRows.Count; i++) {
                    ((IVirtualizerAccess)visibleRows[i]).UpdateLayout();
                }
            }
        }

        #region nested

        /// <summary>
        /// One slot in a strategy's reusable pool. VisibleIndex of int.MinValue marks the slot
        /// unused; a valid slot names a row handle, its position index and, once shown, its
        /// container.
        /// </summary>
        public class ItemLayout {
            public static bool IsNullOrInvalid(ItemLayout item) {
                return item == null || !item.IsValid;
            }

            int rowHandle;
            int visibleIndex;
            bool isGroup;
            bool isCollapsed;
            Rectangle bounds;
            VirtualRowContainer rowContainer;

            public int RowHandle { get { return rowHandle; } set { rowHandle = value; } }
            public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; } }
            public Rectangle Bounds { get { return bounds; } set { bounds = value; } }

            public bool IsValid { get { return visibleIndex != int.MinValue; } }
            public bool IsGroup { get { return isGroup; } set { isGroup = value; } }
            public bool IsCollapsed { get { return isCollapsed; } set { isCollapsed = value; } }
            public VirtualRowContainer RowContainer { get { return rowContainer; } set { rowContainer = value; } }

            public ItemLayout() {
                bounds = Rectangle.Zero;
                visibleIndex = int.MinValue;
                rowHandle = int.MinValue;
                isGroup = false;
            }

            public override bool Equals(object obj) {
                return obj != null && obj.GetType() == GetType() && ((ItemLayout)obj) == this;
            }

            public override int GetHashCode() {
                return rowHandle.GetHashCode() ^ bounds.GetHashCode();
            }

            public override string ToString() {
                return string.Format("[ItemLayout: RowHandle={0}, VisibleIndex={1}, Bounds={2}, IsValid={3}, IsGroup={4}]", RowHandle, VisibleIndex, Bounds, IsValid, IsGroup);
            }

            /// <summary>
            /// Resets the slot between updates; dropping the container link means
            /// ViewportWasUpdated must link it again.
            /// </summary>
            public void Invalidate() {
                visibleIndex = int.MinValue;
                rowHandle = int.MinValue;
                bounds = Rectangle.Zero;
                isGroup = false;
                rowContainer = null;
            }
        }

        /// <summary>
        /// Owns a pool of ItemLayout slots sized by ReallocBuffers. Update invalidates every slot,
        /// has the subclass fill a prefix for the widened range, then derives bounds from visible
        /// index.
        /// </summary>
        public abstract class ContentStrategy {
            private const int defaultItemsCapacity = 30;
            readonly List<ItemLayout> visibleItems;
            readonly IRowContentProvider rowContentProvider;
            readonly int rangeInflation;

            protected abstract void UpdateItems(RangeD viewport);

            protected IRowContentProvider RowContentProvider {
                get { return rowContentProvider; }
            }

            public IReadOnlyList<ItemLayout> VisibleItems { get { return visibleItems; } }

            public abstract Size EstimateContentSize();
            public abstract double GetRowLocation(int rowHandle);

            public ContentStrategy(IRowContentProvider rowContentProvider, int rangeInflation) {
                visibleItems = new List<ItemLayout>(defaultItemsCapacity);
                this.rowContentProvider = rowContentProvider;
                this.rangeInflation = rangeInflation;
            }

            /// <summary>
            /// Widens by rangeInflation rows each way, clamped to 0 and to the height of all rows
            /// plus groups. Example: height 40, inflation 5, viewport 400–800, 100 rows: 200–1000.
            /// A Min of -1 gives an empty 0–0 range.
            /// </summary>
            RangeD InflateViewport(RangeD viewport) {
                double rowHeight = GetRowHeight();
                int itemsCount = rowContentProvider.RowCount + rowContentProvider.GroupCount;
                if(Math.Abs(-1 - viewport.Min) <= Double.Epsilon)
                    return new RangeD(0, 0);
                return new RangeD(Math.Max(0, viewport.Min - rangeInflation * rowHeight), Math.Min(itemsCount * rowHeight, viewport.Max + rangeInflation * rowHeight));
            }

            protected double GetRowHeight() {
                double height = rowContentProvider.GetRowHeight(0);
                return Math.Max(height, 1);
            }

            public void Update(RangeD viewport) {
                var inflateViewport = InflateViewport(viewport);
                foreach(var item in visibleItems)
                    item.Invalidate();

                UpdateItems(inflateViewport);
                SetItemsBounds();
            }

            /// <summary>
            /// Sizes the pool to the rows that fit plus inflation on both sides; it only grows.
            /// Example: height 600, row 40, inflation 5: ceil(15)+10 = 25 slots. A zero-height view
            /// asks for none.
            /// </summary>
            public void ReallocBuffers(Size viewSize) {
                int itemsCount = 0;
                if(viewSize.Height > 0) {
                    itemsCount = (int)Math.Ceiling(viewSize.Height / GetRowHeight()) + rangeInflation * 2;
                }
                if(itemsCount > visibleItems.Capacity)
                    visibleItems.Capacity = itemsCount;
                for(int i = itemsCount - visibleItems.Count; i > 0; i--)
                    visibleItems.Add(new ItemLayout());
            }

            /// <summary>
            /// Full-width rows stacked by visible index: index 7 at height 40 gets Y = 280.
            /// </summary>
            public void SetItemsBounds() {
                double rowHeight = GetRowHeight();
                for(int i = 0; i < visibleItems.Count; i++) {
                    ItemLayout item = visibleItems[i];
                    if(!item.IsValid)
                        break;
                    item.Bounds = new Rectangle(0, rowHeight * item.VisibleIndex, rowContentProvider.RowWidth, rowHeight);
                }
            }

            public ItemLayout FindLayoutByHandle(int rowHandle) {
                return visibleItems.Find(it => it.RowHandle == rowHandle);
            }
        }

        /// <summary>
        /// Without groups a row's handle equals its visible index.
        /// </summary>
        public class FlatContentStrategy : ContentStrategy {
            double FlatRowHeight { get { return RowContentProvider.GetRowHeight(0); } }

            public FlatContentStrategy(IRowContentProvider rowContentProvider, int rangeInflation) : base(rowContentProvider, rangeInflation) { }

            protected override void UpdateItems(RangeD viewport) {
                int itemsCount = RowContentProvider.RowCount;

                double rowHeight = GetRowHeight();
                int visibleIndex = 0;
                IReadOnlyList<ItemLayout> visibleItems = this.VisibleItems;

                // Walks from row 0, skipping rows above the range and stopping at its end or when
                // slots run out. Example: height 40, range 200–1000 fills slots with rows 5
                // through 24.
                for(int i = 0; i < itemsCount; i++) {
                    double y = i * rowHeight;
                    if(y >= viewport.Max)
                        break;
                    if(visibleItems.Count <= visibleIndex)
                        break;

                    if(y >= viewport.Min) {
                        ItemLayout item = visibleItems[visibleIndex++];
                        item.RowHandle = i;
                        item.VisibleIndex = i;
                        item.IsGroup = false;
                    }
                }
            }

            public override Size EstimateContentSize() {
                return new Size(RowContentProvider.RowWidth, RowContentProvider.RowCount * FlatRowHeight);
            }

            public override double GetRowLocation(int rowHandle) {
                return rowHandle * FlatRowHeight;
            }
        }

        /// <summary>
        /// Lays groups out in order, each as a header line followed by its data rows unless
        /// collapsed; a group is looked up with the bitwise complement of its index.
        /// </summary>
        public class GroupedContentStrategy : ContentStrategy {
            public GroupedContentStrategy(IRowContentProvider rowContentProvider, int rangeInflation) : base(rowContentProvider, rangeInflation) { }

            /// <summary>
            /// Lines beyond the pool are dropped; callers still advance the visible index.
            /// </summary>
            void SetVisibleItem(int itemIndex, int rowHandle, int visibleIndex, bool isGroup, bool isCollapsed) {
                if(itemIndex >= VisibleItems.Count)
                    return;
                ItemLayout item = VisibleItems[itemIndex];
                item.RowHandle = rowHandle;
                item.VisibleIndex = visibleIndex;
                item.IsGroup = isGroup;
                item.IsCollapsed = isCollapsed;
            }
            protected override void UpdateItems(RangeD viewport) {
                int groupsCount = RowContentProvider.GroupCount;

                double rowHeight = GetRowHeight();
                int visibleIndex = 0;
                int itemIndex = 0;
                IReadOnlyList<ItemLayout> visibleItems = VisibleItems;

                // The visible index counts every line, including those above the range, so
                // positions stay absolute. Example: group 0 expanded with 3 rows puts group 1's
                // header at index 4.
                for(int i = 0; i < groupsCount; i++) {
                    int rowHandle = ~i;
                    IGroupInfo group = RowContentProvider.GetGroup(rowHandle);
                    {
                        double y = visibleIndex * rowHeight;
                        if(y >= viewport.Max)
                            break;
                        if(y >= viewport.Min) {
                            SetVisibleItem(itemIndex++, group.GroupRowHandle, visibleIndex++, true, group.IsCollapsed);
                        } else {
                            visibleIndex++;
                        }
                    }
                    if(!group.IsCollapsed) {
                        for(int j = group.FirstRowHandle; j <= group.LastRowHandle; j++) {
                            double y = visibleIndex * rowHeight;
                            if(y >= viewport.Max)
                                break;
                            if(y >= viewport.Min) {
                                SetVisibleItem(itemIndex++, j, visibleIndex++, false, false);
                            } else {
                                visibleIndex++;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// One line per header plus its rows when expanded. Example: groups of 3 rows
            /// (expanded) and 5 (collapsed) give 4+1 = 5 lines.
            /// </summary>
            public override Size EstimateContentSize() {
                int linesCount = 0;
                for(int i = 0; i < RowContentProvider.GroupCount; i++) {
                    int rowHandle = ~i;
                    var group = RowContentProvider.GetGroup(rowHandle);
                    linesCount++;//group row hadle
                    linesCount += group.IsCollapsed ? 0 : group.RowCount;
                }
                return new Size(RowContentProvider.RowWidth, linesCount * GetRowHeight());
            }

            /// <summary>
            /// Counts lines before the handle. Example: group 0 expanded with rows 0–2: row 1 is at
            /// index 2. A collapsed group's header is counted after its rows are scanned, so a data
            /// row inside it resolves to the header's position. An unknown handle gives NaN.
            /// </summary>
            public override double GetRowLocation(int rowHandle) {
                double rowHeight = GetRowHeight();
                int visibleIndex = 0;
                bool foundItem = false;
                for(int i = 0; i < RowContentProvider.GroupCount; i++) {
                    int currentRowHandle = ~i;
                    IGroupInfo group = RowContentProvider.GetGroup(currentRowHandle);
                    {
                        if(currentRowHandle == rowHandle) {
                            foundItem = true;
                            break;
                        }
                        if(!group.IsCollapsed) {
                            visibleIndex++;
                        }
                    }
                    for(int j = group.FirstRowHandle; j <= group.LastRowHandle; j++) {
                        if(j == rowHandle) {
                            foundItem = true;
                            break;
                        }
                        if(!group.IsCollapsed) {
                            visibleIndex++;
                        }
                    }

                    if(foundItem)
                        break;

                    if(group.IsCollapsed) {
                        visibleIndex++;
                    }
                }
                if(!foundItem)
                    return double.NaN;
                return visibleIndex * rowHeight;
            }
        }

        #endregion nested
    }

    /// <summary>
    /// Pools detached containers per exact runtime type, last in, first out. Push ignores a
    /// container already pooled, Pop gives null on an empty pool, and Clear forgets all pools.
    /// </summary>
    public class RowVirtualizerCache {
        readonly Dictionary<Type, Stack<VirtualRowContainer>> stacks;

        public RowVirtualizerCache() {
            stacks = new Dictionary<Type, Stack<VirtualRowContainer>>();
        }

        Stack<VirtualRowContainer> GetStack(Type type) {
            Stack<VirtualRowContainer> s;
            if(!stacks.TryGetValue(type, out s)) {
                s = new Stack<VirtualRowContainer>();
                stacks.Add(type, s);
            }
            return s;
        }

        public void Push(VirtualRowContainer rowContainer) {
            Stack<VirtualRowContainer> s = GetStack(rowContainer.GetType());
            if(!s.Contains(rowContainer))
                s.Push(rowContainer);
        }

        public T Pop<T>() where T : VirtualRowContainer {
            var s = GetStack(typeof(T));
            if(s.Count > 0)
                return (T)s.Pop();
            return null;
        }

        public void Clear() {
            this.stacks.Clear();
        }
    }
}
