/*
 * Shows a tappable check box whose image, taken from CheckEditIconHelper, follows the nullable
 * IsChecked value. A tap moves the value to its next state. In two-state mode it toggles. In
 * three-state mode it cycles true, false, null and back to true. Every change to IsChecked
 * refreshes the image and then raises CheckedChanged. Read-only mode ignores taps, and setting
 * IsReadOnly through its CLR setter also detaches the tap recognizer and makes the view input
 * transparent.
 */
using Xamarin.Forms;
using System;
using DevExpress.Mobile.Core;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class CheckEdit : ContentView {
        public static readonly BindableProperty IsCheckedProperty;
        public static readonly BindableProperty IsThreeStateProperty;
        public static readonly BindableProperty IsReadOnlyProperty;
        private static readonly bool defaultIsCheckedValue;

        private Image contentImage;
        TapGestureRecognizer tapRecognizer;

        static CheckEdit() {
            defaultIsCheckedValue = false;

            // IsChecked is a bool? that starts false. Each property's change callback routes
            // through a static method that casts the sender back to CheckEdit.
            IsCheckedProperty = BindingUtils.CreateProperty<CheckEdit, bool?>(o => o.IsChecked, defaultIsCheckedValue, OnIsCheckedChanged);
            IsThreeStateProperty = BindingUtils.CreateProperty<CheckEdit, bool>(o => o.IsThreeState, false, OnIsThreeStateChanged);
            IsReadOnlyProperty = BindingUtils.CreateProperty<CheckEdit, bool>(o => o.IsReadOnly, false, OnIsReadOnlyChanged);
        }
        private static void OnIsCheckedChanged(BindableObject obj, bool? oldValue, bool? newValue) {
            ((CheckEdit)obj).OnIsCheckedChanged(oldValue, newValue);
        }
        private static void OnIsThreeStateChanged(BindableObject obj, bool oldValue, bool newValue) {
            ((CheckEdit)obj).OnIsThreeStateChanged(oldValue, newValue);
        }
        private static void OnIsReadOnlyChanged(BindableObject obj, bool oldValue, bool newValue) {
            ((CheckEdit)obj).OnIsReadOnlyChanged(oldValue, newValue);
        }

        public bool? IsChecked {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }
        public bool IsThreeState {
            get { return (bool)GetValue(IsThreeStateProperty); }
            set { SetValue(IsThreeStateProperty, value); }
        }
        public bool IsReadOnly {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set {
                SetValue(IsReadOnlyProperty, value);
                // Tap handling is rewired only here. The bindable-property callback for
                // IsReadOnlyProperty does nothing, so a value that arrives another way is enforced
                // only by the check in TapInside.
                UpdateTapHandling(!value);
            }
        }

        /// <summary>
        /// The image must exist before anything sets IsChecked, because the change handler writes
        /// to contentImage.
        /// </summary>
        public CheckEdit() {
            CreateInternalImage();
            tapRecognizer = new TapGestureRecognizer();
            tapRecognizer.Tapped += TapInside;
            GestureRecognizers.Add(tapRecognizer);
        }

        internal void SetImageHorizontalLayout(LayoutOptions horizontalLayout) {
            contentImage.HorizontalOptions = horizontalLayout;
        }
        void TapInside(object sender, EventArgs e) {
            if(IsReadOnly)
                return;
            // Example: in three-state mode true becomes false, false becomes null, and null
            // becomes true.
            if(IsThreeState) {
                if(IsChecked != null) {
                    if(IsChecked.Value)
                        IsChecked = false;
                    else
                        IsChecked = null;
                } else
                    IsChecked = true;
            } else {
                // A null value counts as false, so the first tap after null gives true.
                IsChecked = !(IsChecked ?? defaultIsCheckedValue);
            }
        }
        void OnIsCheckedChanged(bool? oldValue, bool? newValue) {
            UpdateInternalIcon();
            RaiseCheckedChanged();
        }
        /// <summary>
        /// When three-state mode is switched off, a null value is replaced with false. This means a
        /// two-state box never keeps the unassigned image.
        /// </summary>
        void OnIsThreeStateChanged(bool oldValue, bool newValue) {
            if(!newValue) {
                if(IsChecked == null)
                    IsChecked = defaultIsCheckedValue;
            }
        }
        void OnIsReadOnlyChanged(bool oldValue, bool newValue) {
        }
        void RaiseCheckedChanged() {
            if(CheckedChanged != null)
                CheckedChanged(this, EventArgs.Empty);
        }
        void UpdateInternalIcon() {
            contentImage.Source = CheckEditIconHelper.GetImageSource(IsChecked);
        }
        void CreateInternalImage() {
            contentImage = new Image(); 
            // The first image reflects the default value, false, because no instance value has
            // been set yet.
            contentImage.Source = CheckEditIconHelper.GetImageSource(IsChecked);
            contentImage.HorizontalOptions = LayoutOptions.CenterAndExpand;
            contentImage.VerticalOptions = LayoutOptions.CenterAndExpand;
            Content = contentImage;
        }
        /// <summary>
        /// The handler is removed before it is re-added, and the Contains checks keep the
        /// recognizer in the collection at most once. Repeated calls therefore never double-fire
        /// TapInside.
        /// </summary>
        void UpdateTapHandling(bool handleTaps) {
            InputTransparent = !handleTaps;
            tapRecognizer.Tapped -= TapInside;
            if(GestureRecognizers.Contains(tapRecognizer))
                GestureRecognizers.Remove(tapRecognizer);
            if(handleTaps) {
                tapRecognizer.Tapped += TapInside;
                if(!GestureRecognizers.Contains(tapRecognizer))
                    GestureRecognizers.Add(tapRecognizer);
            }
        }

        public event EventHandler CheckedChanged;
    }
}
