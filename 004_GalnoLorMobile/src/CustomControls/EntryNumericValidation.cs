/*
 * Reformats an editable numeric entry's text on every change. A behavior hooks the entry's
 * TextChanged and rejects or trims extra decimal separators. It maps a typed ',' or '.' to the
 * culture's decimal separator and rewrites the integer part with group separators taken from the
 * shared number format in Helper.sData. The private helpers classify characters and count
 * separators for that handler. It acts only on an mNumericEntry whose IsEditable is true;
 * otherwise the text is left as typed.
 */
using GalnoLor.Mobile.CustomControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Xamarin.Forms;

namespace GalnoLor.Mobile.CustomControls
{
    public class EntryNumericValidation : Behavior<mNumericEntry>
    {
        protected override void OnAttachedTo(mNumericEntry entry)
        {
            entry.TextChanged += OnEntryTextChanged;
            entry.Focused += Entry_Focused;
            base.OnAttachedTo(entry);
        }

        private void Entry_Focused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
        }

        protected override void OnDetachingFrom(mNumericEntry entry)
        {
            entry.TextChanged -= OnEntryTextChanged;
            entry.Focused -= Entry_Focused;
            base.OnDetachingFrom(entry);
        }
        /// <summary>
        /// Each branch writes back to Text, which raises TextChanged again for the rewritten value.
        /// </summary>
        private void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {

            if (!string.IsNullOrWhiteSpace(args.NewTextValue))
            {
                mNumericEntry MEntry = sender as mNumericEntry;

                if (MEntry != null && MEntry.IsEditable)
                {
                    NumberFormatInfo numberFormat = GalnoLor.Mobile.Helper.sData.numberFormat;

                    string OldValue = args.OldTextValue;

                    string value = args.NewTextValue;

                    #region Kontrol 1
                    // Split yields one more part than there are separators, so two or more decimal
                    // separators restore the previous text. For example, "1,2,3" with ',' splits
                    // into three parts.
                    if (SeperatorCount(numberFormat.NumberDecimalSeparator[0], value) > 2)
                    {
                        ((mNumericEntry)sender).Text = OldValue;
                        return;
                    }
                    #endregion

                    #region Kontrol 2
                    // A '.' or ',' typed last is swapped for the culture's decimal separator. If
                    // the text before it already has one, the new one is dropped: with ',' as the
                    // decimal separator, "12,5." becomes "12,5".
                    string isSeperator = value[value.Length - 1].ToString();
                    if (isSeperator == "," || isSeperator == ".")
                    {

                        isSeperator = isSeperator.Replace(isSeperator, numberFormat.NumberDecimalSeparator);
                        value = value.Remove(value.Length - 1);
                        value += isSeperator;

                        if (isExistSeperator(numberFormat.NumberDecimalSeparator[0], value.Substring(0, value.Length - 1)))
                        {
                            ((Entry)sender).Text = value.Remove(value.Length - 1);
                            return;
                        }

                    }
                    #endregion

                    #region Binlik Ayiraci
                    // With no decimal separator, the whole text is treated as an integer and its
                    // group separators are stripped.
                    if (value.LastIndexOf(numberFormat.NumberDecimalSeparator) == -1)
                    {
                        value = value.Replace(numberFormat.NumberGroupSeparator, "").Replace(numberFormat.NumberDecimalSeparator, "");
                    }


                    string[] valueConvert = value.Split(numberFormat.NumberDecimalSeparator[0]);

                    string digitValue = valueConvert[0].Replace(numberFormat.NumberGroupSeparator, "").Replace(numberFormat.NumberDecimalSeparator, "");
                    string digitDecimalValue = valueConvert.Length > 1 ? valueConvert[1].Replace(numberFormat.NumberGroupSeparator, "").Replace(numberFormat.NumberDecimalSeparator, "") : "";

                    // If the integer part does not parse, i stays 0 and the entry shows "0".
                    double i = 0;
                    double.TryParse(digitValue, out i);

                    bool allValid = digitDecimalValue.ToCharArray().All(IsDigit);

                    // N0 re-inserts group separators: with '.' for grouping and ',' for decimals,
                    // "12345" becomes "12.345".
                    digitValue = i.ToString("N0", numberFormat);

                    // A decimal part holding any character other than digits, ',' or '.' is
                    // dropped whole.
                    digitDecimalValue = allValid ? digitDecimalValue : "";

                    string setValue = valueConvert.Length > 1 ? digitValue + numberFormat.NumberDecimalSeparator + digitDecimalValue : digitValue;

                    // If the result still holds such a character, only the last character is
                    // removed.
                    bool ss = setValue.ToCharArray().All(IsDigit);
                    ((mNumericEntry)sender).Text = ss ? setValue : setValue.Remove(setValue.Length - 1);

                    #endregion

                }

            }
        }

        private bool IsDigit(char c)
        {
            // Accepts both ',' and '.' whatever the culture's separators are.
            if ((c >= '0' && c <= '9') || c == ',' || c == '.')
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns true if any character of TextValue equals separator.
        /// </summary>
        private bool isExistSeperator(char separator, string TextValue)
        {
            bool isExist = false;

            for (int i = TextValue.Length - 1; i >= 0; i--)
            {
                if (TextValue[i] == separator)
                {
                    isExist = true;
                }
            }
            return isExist;
        }

        private int SeperatorCount(char separator, string TextValue)
        {
            return TextValue.Split(separator).Length;
        }
    }
}
