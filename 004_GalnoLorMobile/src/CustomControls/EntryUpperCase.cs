/*
 * Upper-cases an mEntry's text as it changes, but only when the active user's general settings
 * turn UseUpperCase on. With no active user or no settings, the text stays as typed. The handler
 * writes the result back to Text, which fires TextChanged again, and on that pass the text is
 * already upper case.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;

namespace GalnoLor.Mobile.CustomControls
{
    public class EntryUpperCase : Behavior<mEntry>
    {
        protected override void OnAttachedTo(mEntry entry)
        {
            entry.TextChanged += OnEntryTextChanged;
            entry.Focused += Entry_Focused;
            base.OnAttachedTo(entry);
        }

        private void Entry_Focused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
        }

        protected override void OnDetachingFrom(mEntry entry)
        {
            entry.TextChanged -= OnEntryTextChanged;
            entry.Focused -= Entry_Focused;
            base.OnDetachingFrom(entry);
        }
        private void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            if (Helper.sData.ActiveUser != null && Helper.sData.ActiveUser.GeneralSettings != null && Helper.sData.ActiveUser.GeneralSettings.UseUpperCase)
            {
                if (!string.IsNullOrWhiteSpace(args.NewTextValue))
                {
                    // ToUpper follows the current culture's casing rules.
                    string ToUpperText = args.NewTextValue.ToUpper();
                    ((mEntry)sender).Text = ToUpperText;
                }
            }
        }


    }
}
