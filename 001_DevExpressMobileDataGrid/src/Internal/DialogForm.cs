/*
 * Hosts a dialog with a caption, a content area and OK/Cancel buttons, shown either as a centered
 * popup or full screen. Setting DialogStyle changes the layout options and swaps between the
 * bottom buttons and a pair of top buttons placed in the caption grid. Theming is deferred through
 * needApplyTheme: ApplyTheme runs on the next Show, unless the form is already visible when the
 * style changes. Show localizes the button texts again and then makes the form visible. The top
 * buttons raise OnDonePressed and OnCancelPressed with the form as sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using DevExpress.Mobile.DataGrid.Theme;
using DevExpress.Mobile.DataGrid.Localization;

namespace DevExpress.Mobile.DataGrid.Internal {
    public partial class DialogForm : ContentView {
        DialogFormStyle style;

        public event EventHandler OnDonePressed;
        public event EventHandler OnCancelPressed;

        public DialogFormStyle DialogStyle { 
            get { return style; }
            set {
                style = value;
                UpdateStyle();
            }
        }

        ThemeBase CurrentTheme { get { return ThemeManager.Theme; } }

        /// <summary>
        /// isInitialising sends BackgroundColor to the view itself and stops UpdateStyle from
        /// applying the theme during construction. needApplyTheme marks a theme that still has to
        /// be applied.
        /// </summary>
        bool isInitialising = true;
        bool needApplyTheme = true;

        Button buttonCancelTop;
        Button buttonOkTop;

        public DialogForm()
        {
            isInitialising = true;
            InitializeComponent();
            // The top buttons are created only here, in code. UpdateStyle adds them to the caption
            // grid for the full-screen style.
            buttonCancelTop = new Button() { CornerRadius = 0 };
            buttonCancelTop.Clicked += buttonCancel_Clicked;
            buttonOkTop = new Button() { CornerRadius = 0 };
            buttonOkTop.Clicked += buttonOk_Clicked;
            // This runs while isInitialising is true, so UpdateStyle only sets needApplyTheme.
            DialogStyle = DialogFormStyle.Popup;
            isInitialising = false;
            needApplyTheme = true;
        }

        /// <summary>
        /// Hides the inherited property. During construction it sets the view's own background;
        /// afterwards it reads and writes the background of the inner stack.
        /// </summary>
        public new Color BackgroundColor {
            get { return isInitialising ? base.BackgroundColor : stack.BackgroundColor; }
            set {
                if (isInitialising)
                    base.BackgroundColor = value;
                else
                    stack.BackgroundColor = value;
            }
        }
        public View DialogContent {
            get { return dialogContentContainer.Content; }
            set { dialogContentContainer.Content = value; }
        }
        public string Caption {
            get { return labelCaption.Text; }
            set { labelCaption.Text = value; }
        }

        public void ApplyTheme()
        {
            IDialogFormCustomizer customizer = CurrentTheme.DialogFormCustomizer;
            labelCaption.FontSize = customizer.CaptionFont.Size;

            // Only the two known styles set colors. For any other DialogStyle value, only the
            // caption font size and the panel padding change.
            switch (DialogStyle) {
                case DialogFormStyle.Popup:
                    stack.BackgroundColor = customizer.BackgroundColor;
                    // The popup style sets the caption panel's BindingContext to the panel itself;
                    // the full-screen style leaves it as it is.
                    captionPanel.BindingContext = captionPanel;
                    captionPanel.BackgroundColor = customizer.CaptionBackgroundColor;
                    captionBorderPanel.BackgroundColor = customizer.CaptionBackgroundColor;
                    labelCaption.FontAttributes = customizer.CaptionFont.Attributes;
                    labelCaption.TextColor = customizer.CaptionFont.Color;
                    break;

                case DialogFormStyle.FullScreen:
                    stack.BackgroundColor = customizer.FullScreenBackgroundColor;
                    captionPanel.BackgroundColor = customizer.FullScreenBackgroundColor;
                    captionBorderPanel.BackgroundColor = customizer.FullScreenBorderColor;
                    labelCaption.FontAttributes = customizer.FullScreenCaptionFont.Attributes;
                    labelCaption.TextColor = customizer.FullScreenCaptionFont.Color;
                    break;
            }
            contentContainerPanel.Padding = customizer.PanelPadding;
            needApplyTheme = false;
        }

        public void Localize() {
            string okText = GridLocalizer.GetString(GridStringId.DialogForm_ButtonOk);
            string cancelText = GridLocalizer.GetString(GridStringId.DialogForm_ButtonCancel);

            buttonOk.Text = okText;
            buttonCancel.Text = cancelText;
            buttonOkTop.Text = okText;
            buttonCancelTop.Text = cancelText;
        }

        public void Show()
        {
            // Localized on every Show so the button texts follow the current localizer. The theme
            // is applied only if construction or a style change left it pending.
            Localize();
            if (needApplyTheme) 
                ApplyTheme();

            this.IsVisible = true;
        }

        public void Hide()
        {
            this.IsVisible = false;
        }

        public void Dispose() {
            this.Content = null;
        }

        void buttonCancel_Clicked(object sender, EventArgs e)
        {
            // Both handlers skip the event when nothing is subscribed, and they pass this form as
            // sender, not the button that was clicked.
            if (OnCancelPressed != null)
                OnCancelPressed.Invoke(this, EventArgs.Empty);
        }

        void buttonOk_Clicked(object sender, EventArgs e)
        {
            if (OnDonePressed != null)
                OnDonePressed.Invoke(this, EventArgs.Empty);
        }

        void UpdateStyle()
        {
            switch (DialogStyle) {
                case DialogFormStyle.Popup:
                    this.HorizontalOptions = LayoutOptions.Center;
                    this.VerticalOptions = LayoutOptions.Center;

                    stack.HorizontalOptions = LayoutOptions.Center;
                    stack.VerticalOptions = LayoutOptions.Center;

                    // In popup style the top buttons are hidden and also removed from the caption
                    // grid, leaving only the bottom buttons.
                    buttonCancelTop.IsVisible = false;
                    buttonOkTop.IsVisible = false;
                    captionPanelGrid.Children.Remove(buttonOkTop);
                    captionPanelGrid.Children.Remove(buttonCancelTop);
                    buttonCancel.IsVisible = true;
                    buttonOk.IsVisible = true;
                    break;
                case DialogFormStyle.FullScreen:
                    this.HorizontalOptions = LayoutOptions.FillAndExpand;
                    this.VerticalOptions = LayoutOptions.FillAndExpand;

                    stack.HorizontalOptions = LayoutOptions.FillAndExpand;
                    stack.VerticalOptions = LayoutOptions.FillAndExpand;

                    buttonCancelTop.IsVisible = true;
                    buttonOkTop.IsVisible = true;
                    // Cancel goes to column 0 and OK to column 2 of the caption grid. The Contains
                    // checks stop repeated style switches from adding the buttons twice.
                    if (!captionPanelGrid.Children.Contains(buttonOkTop))
                        captionPanelGrid.Children.Add(buttonOkTop, 2, 0);
                    if (!captionPanelGrid.Children.Contains(buttonCancelTop))
                        captionPanelGrid.Children.Add(buttonCancelTop, 0, 0);

                    buttonCancel.IsVisible = false;
                    buttonOk.IsVisible = false;
                    break;
            }
            // A visible form is themed again at once; otherwise the theme waits for the next Show.
            if (!isInitialising && this.IsVisible) {
                ApplyTheme();
            }
            else
                needApplyTheme = true;
        }
    }
}
