/*
 * A ScrollView that keeps an IScrollViewDelegate informed of its scroll offset and viewport size,
 * and carries the delegate's scroll requests back to a native scroll view. Offsets reach SetOffset
 * from the Forms Scrolled event or from native code through IExtendedScrollView, and only changed
 * offsets are passed on. Size allocation forwards the new size through Redraw. A request from the
 * delegate's ScrolledTo event does nothing until RegisterNativeScrollView has supplied a target.
 * The pull-to-refresh properties raise property-changed notifications, and OnRefreshStarted raises
 * RefreshStarted.
 */
using Xamarin.Forms;
using System;
using System.Windows.Input;
using DevExpress.Utils.Commands;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class ScrolledToEventArgs : EventArgs {
        readonly Point offset;
        public Point Offset { get { return offset; } }
        public ScrolledToEventArgs(Point offset) {
            this.offset = offset;
        }
    }

    public class ExtendedScrollView : ScrollView, IExtendedScrollView, IScrollAccess {
        bool isPullToRefreshEnabled;
        Point offset;
        Color refreshColor;
        ICommand pullToRefreshCommand;
        IScrollViewDelegate scrollDelegate;

        INativeScrollView nativeScrollView;

        public ExtendedScrollView() {
            PreventAndroidScrolling = false;
            // Without a native renderer the offset and the viewport come from the Forms view itself.
            Scrolled += (s, e) => ((IExtendedScrollView)this).SetOffset(new Point(e.ScrollX, e.ScrollY));
        }
        protected override void OnSizeAllocated(double width, double height) {
            base.OnSizeAllocated(width, height);
            Redraw(width, height);
        }

        public event EventHandler RefreshStarted;

        public ICommand PullToRefreshCommand {
            get { return pullToRefreshCommand; }
            set {
                pullToRefreshCommand = value;
                OnPropertyChanged("PullToRefreshCommand");
            }
        }
        public Color RefreshColor {
            get { return refreshColor; }
            set {
                refreshColor = value;
                OnPropertyChanged("RefreshColor");
            }
        }
        public Point Offset { get { return offset; } }
        /// <summary>
        /// Swapping delegates unsubscribes the old one first, so it can no longer scroll this view.
        /// Layout is then invalidated so the new delegate receives a size.
        /// </summary>
        public IScrollViewDelegate Delegate {
            get { return scrollDelegate; }
            set {
                if (scrollDelegate != value) {
                    if (scrollDelegate != null)
                        scrollDelegate.ScrolledTo -= ScrollTo;
                    scrollDelegate = value;
                    if (scrollDelegate != null)
                        scrollDelegate.ScrolledTo += ScrollTo;

                    InvalidateMeasure();
                    InvalidateLayout();
                }
            }
        }

        public bool IsPullToRefreshEnabled {
            get { return isPullToRefreshEnabled; }
            set {
                if (isPullToRefreshEnabled != value) {
                    isPullToRefreshEnabled = value;
                    OnPropertyChanged("IsPullToRefreshEnabled");
                }
            }
        }
        public bool PreventAndroidScrolling { get; set; }

        #region IExtendedScrollView implementation
        void IExtendedScrollView.RegisterNativeScrollView(INativeScrollView nativeScrollView) {
            this.nativeScrollView = nativeScrollView;
        }
        /// <summary>
        /// The equality check stops duplicate reports, for example the same point arriving from
        /// both the Forms event and native code, from reaching the delegate twice.
        /// </summary>
        void IExtendedScrollView.SetOffset(Point offset) {
            if (this.offset != offset) {
                this.offset = offset;
                RaiseScrollEvent();
            }
        }
        #endregion

        /// <summary>
        /// Requests from the delegate are always animated.
        /// </summary>
        void ScrollTo(object sender, ScrolledToEventArgs e) {
            if (nativeScrollView != null)
                nativeScrollView.ScrollTo(e.Offset, true); 
        }
        void RaiseScrollEvent() {
            if (scrollDelegate != null)
                scrollDelegate.SetOffset(offset);
        }
        /// <summary>
        /// This is public, so it can be called directly as well as from OnSizeAllocated. Without a
        /// delegate it does nothing.
        /// </summary>
        public void Redraw(double width, double height) {
            if (scrollDelegate != null)
                scrollDelegate.SetSize(new Size(width, height));
        }
        public void OnRefreshStarted() {
            if (RefreshStarted != null)
                RefreshStarted(this, EventArgs.Empty);
        }

        #region IScrollAccess
        /// <summary>
        /// Passes straight through to the inherited ScrollView.ScrollToAsync.
        /// </summary>
        System.Threading.Tasks.Task IScrollAccess.ScrollToAsync(double x, double y, bool animated) {
            return ScrollToAsync(x, y, animated);
        }
        #endregion

        public class ScrollEventArgs : EventArgs {
            readonly Point offset;
            public Point Offset { get { return offset; } }

            public ScrollEventArgs(Point offset) {
                this.offset = offset;
            }
        }
        public delegate void ScrollDelegate(ExtendedScrollView sender, ScrollEventArgs eventArgs);
    }
}
