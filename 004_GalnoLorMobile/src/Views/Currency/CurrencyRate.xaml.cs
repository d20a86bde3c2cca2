/*
 * Shows the stored currency rates for the date in the date button as editable rows and writes
 * edited values back to the local database. The constructor puts today's date on the button and
 * loads the rates for that date into the list field. It then builds one framed grid per rate,
 * holding the code, a colon and a numeric entry. Leaving an entry reformats its number. Saving
 * walks the framed rows in stack order and matches each to a list entry by its code text. It then
 * updates that entry's date and value and saves the whole list.
 */
using GalnoLor.EntityMain.Currency;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.SQLiteManager.Currency;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Currency
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrencyRate : mCntPage
    {
        public CurrencyRate()
        {
            InitializeComponent();

            Title = "Döviz Kurları";

            // The date text must be set before GetCurrencyRateList, which parses it back to choose
            // which date's rates to load.
            btnCurrencyDate.Text = DateTime.Now.Date.ToString(sData.DateStringFormatForScreen());
            // Fills the list field; it must run before the loop below, which reads that field.
            GetCurrencyRateList();

            // Both styles are created once and shared by every row.
            Style stl4 = new Style(typeof(Frame))
            {
                Setters =
                {
                    new Setter{ Property=Frame.BackgroundColorProperty,Value=Color.White},
                    new Setter{ Property=Frame.HasShadowProperty,Value=true},
                    new Setter{ Property=Frame.BorderColorProperty,Value=Color.WhiteSmoke},
                    new Setter{ Property=Frame.CornerRadiusProperty,Value=5 },
                }
            };

            Style stl5 = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property=Label.TextColorProperty,Value=Color.Black},
                    new Setter{ Property=Label.HorizontalOptionsProperty,Value=LayoutOptions.Start},
                    new Setter{ Property=Label.VerticalOptionsProperty,Value=LayoutOptions.CenterAndExpand},
                    new Setter{ Property=Label.FontSizeProperty,Value=Device.GetNamedSize(NamedSize.Micro       ,typeof(Label))},
                }
            };

            // If the list is null or empty, no rows are added and the page shows no rates.
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    eCurrencyRate eCurRate = list[i];

                    Frame frame = new Frame() { Style = stl4, Padding = new Thickness(5) };

                    Grid grid_1 = new Grid();

                    // The code and the colon get fixed widths of 50 and 20, and the entry takes
                    // the remaining width.
                    grid_1.ColumnDefinitions.Add(new ColumnDefinition() { Width = 50 });
                    grid_1.ColumnDefinitions.Add(new ColumnDefinition() { Width = 20 });
                    grid_1.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });


                    // Children are added in the order code, colon, entry, so btnSave_Clicked finds
                    // the code at index 0 and the entry at index 2.
                    Label lblCode = new Label()
                    {
                        Style = stl5,
                        Text = eCurRate.CURCODE

                    };
                    lblCode.SetValue(Grid.ColumnProperty, 0);

                    grid_1.Children.Add(lblCode);

                    Label lbl1 = new Label()
                    {
                        Style = stl5,
                        Text = ":"
                    };
                    lbl1.SetValue(Grid.ColumnProperty, 1);

                    grid_1.Children.Add(lbl1);

                    mNumericEntry txtCurValue = new mNumericEntry
                    {
                        Keyboard = Keyboard.Numeric,
                        HorizontalTextAlignment = TextAlignment.Center,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Entry)),
                        Text = sData.convertStringFromDouble(sData.CurrencyDecimal(), eCurRate.CURVALUE)
                    };
                    // Each entry reformats its own text when it loses focus.
                    txtCurValue.Unfocused += RateEntry_Unfocused;

                    txtCurValue.Behaviors.Add(new EntryNumericValidation());

                    txtCurValue.SetValue(Grid.ColumnProperty, 2);
                    txtCurValue.IsEditable = true;
                    grid_1.Children.Add(txtCurValue);

                    frame.Content = grid_1;

                    stackCurrency.Children.Add(frame);
                }
            }
        }

        void GetCurrencyRateList()
        {
            using (CurrencyLocalDB CurDB = new CurrencyLocalDB())
            {
                // The database object is disposed right after the fetch, and the list keeps the
                // rows for the later save.
                list = CurDB.CurrencyRateList(sData.DateTimeFromScreen(btnCurrencyDate.Text));
            }
        }

        List<eCurrencyRate> list;

        void RateEntry_Unfocused(object sender, FocusEventArgs e)
        {
            mNumericEntry txt = sender as mNumericEntry;
            if (txt != null)
            {
                // The text is parsed to a double and formatted again with CurrencyDecimal digits,
                // so typed input ends up in the same format as the loaded values.
                double val = sData.convertDoubleFromString(txt.Text);
                txt.Text = sData.convertStringFromDouble(sData.CurrencyDecimal(), val);
            }
        }

        void btnSave_Clicked(object sender, EventArgs e)
        {
            using (CurrencyLocalDB CurDB = new CurrencyLocalDB())
            {
                var children = stackCurrency.Children;

                for (int i = 0; i < children.Count; i++)
                {
                    // Relies on each stack child being a Frame built by the constructor, wrapping
                    // a grid laid out as code, colon, entry.
                    Grid grid = (children[i] as Frame).Content as Grid;
                    Label lblCode = grid.Children[0] as Label;
                    Entry txtValue = grid.Children[2] as Entry;

                    // Rows are matched by code text, and the first entry with that code wins. A
                    // row with no matching entry is skipped.
                    var CurRate = list.FirstOrDefault(d => d.CURCODE == lblCode.Text);
                    if (CurRate != null)
                    {
                        // The date comes from the button text at save time.
                        CurRate.CURDATE = sData.DateStringForDatabase(btnCurrencyDate.Text);
                        CurRate.CURVALUE = sData.convertDoubleFromString(txtValue.Text);
                    }
                }

                eOperationResult<eCurrencyCode> sonuc = null;
                // The list is passed with its values already updated in place, and the outcome
                // comes back through sonuc, whose Message is shown.
                CurDB.SaveCurrencyRate(list, out sonuc);

                sData.ShortMessage(sonuc.Message);
            }
        }

    }
}
