/*
 * A calculator that evaluates strictly left to right, with no operator precedence. total holds the
 * running result, pendingOperator holds the operator still waiting for its right operand, and
 * newEntry marks that the next digit starts a new number. Each operator key applies the pending
 * operator to total and the displayed number, then becomes the new pending operator.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Main
{
    /// <summary>
    /// Hesap makinesi: mCntPage araç çubuğundan açılır.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Calculator : PopupPage
    {
        /// <summary>
        /// Running result. It goes back to 0 on C or after an error.
        /// </summary>
        decimal total;
        /// <summary>
        /// Null means no operator is waiting, so the next operator key takes the displayed number
        /// as the new total.
        /// </summary>
        string pendingOperator;
        bool newEntry = true;

        public Calculator()
        {
            InitializeComponent();
            // The 17 keys fill the grid four per row: column i % 4 and row i / 4. "C" at index 16
            // sits alone in column 0 of row 4.
            string[] keys = { "7", "8", "9", "/", "4", "5", "6", "*", "1", "2", "3", "-", "0", ",", "=", "+", "C" };
            for (int i = 0; i < keys.Length; i++)
            {
                var button = new Button { Text = keys[i], Style = (Style)Application.Current.Resources["stlButtonMicro"] };
                button.Clicked += btnKey_Clicked;
                gridKeys.Children.Add(button, i % 4, i / 4);
            }
        }

        void btnKey_Clicked(object sender, EventArgs e)
        {
            string key = ((Button)sender).Text;
            switch (key)
            {
                case "C":
                    total = 0; pendingOperator = null; newEntry = true;
                    lblDisplay.Text = "0";
                    break;
                case "+": case "-": case "*": case "/": case "=":
                    try
                    {
                        // The display is parsed and printed with the same sData.numberFormat.
                        // Example: 2 + 3 * 4 = gives 2 on "+", 5 on "*" and 20 on "=".
                        total = Calculate(total, pendingOperator, decimal.Parse(lblDisplay.Text, Helper.sData.numberFormat));
                        lblDisplay.Text = total.ToString(Helper.sData.numberFormat);
                    }
                    catch (Exception)
                    {
                        // Division by zero, decimal overflow, or parsing the error text after an
                        // earlier error ends here, and total starts over from 0.
                        total = 0;
                        lblDisplay.Text = "HATA";
                    }
                    // "=" leaves no pending operator, so the next operator key makes the displayed
                    // result the new total.
                    pendingOperator = key == "=" ? null : key;
                    newEntry = true;
                    break;
                default:
                    // A digit typed after an operator, or over a lone "0", replaces the display,
                    // and a leading comma becomes "0,".
                    if (newEntry || lblDisplay.Text == "0")
                        lblDisplay.Text = key == "," ? "0," : key;
                    else if (key != "," || !lblDisplay.Text.Contains(","))
                        lblDisplay.Text += key;
                    newEntry = false;
                    break;
            }
        }

        static decimal Calculate(decimal left, string op, decimal right)
        {
            switch (op)
            {
                case "+": return left + right;
                case "-": return left - right;
                case "*": return left * right;
                case "/": return left / right;
                // With no operator or an unknown one, the right operand is returned, which is how
                // the first number enters total.
                default: return right;
            }
        }

        async void btnClose_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopPopupAsync();
        }
    }
}
