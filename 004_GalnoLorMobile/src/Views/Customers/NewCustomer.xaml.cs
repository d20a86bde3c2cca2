/*
 * Builds a new customer card from the entry fields of this page and saves it through
 * wCustomerManager, closing the page on success. A GPS button reads the device position,
 * reverse-geocodes it and fills the address, country, city and an encoded coordinate field that
 * the save step later splits back into latitude and longitude. Leaving or completing the tax
 * number or TCKNO field triggers an e-invoice lookup. A successful lookup fills the customer
 * title, turns on a read-only e-invoice switch and records a postbox alias in DefaultPK. The busy
 * indicator is shown at the start of each async action and hidden on its exits.
 */
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.eInvoice;
using GalnoLor.Mobile.Services;
using GalnoLor.Mobile.Worker.Customer;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalnoLor.EntityMain.Customer.CARD;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Customers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewCustomer : mCntPage
    {
        public NewCustomer()
        {
            InitializeComponent();

            // The tax number and TCKNO controls are made non-editable right after the XAML
            // controls exist, because InitializeComponent must run first.
            SetDisableNumericItem();

            Title = "Yeni Cari Kart";

            sData.hideIndicator(indicator);

        }

        public ObservableCollection<Position> Positions { get; } = new ObservableCollection<Position>();
        /// <summary>
        /// Last position returned by the GPS lookup; it is overwritten on each successful lookup
        /// and then passed to reverse geocoding.
        /// </summary>
        Position savedPosition;        
        /// <summary>
        /// Name of the first alias with document type INVOICE and alias type POSTBOX from the last
        /// successful e-invoice lookup; reset to empty when a lookup fails or the number is blank.
        /// </summary>
        string DefaultPK="";
        /// <summary>
        /// Result of the last e-invoice lookup; rbEinvoiceUser_Toggled forces the switch back to
        /// this value.
        /// </summary>
        bool isEInvoiceUser;

        void SetDisableNumericItem()
        {
            txtCustomerTaxNumber.IsEditable = false;
            txtCustomerTCKNO.IsEditable = false;
        }

        /// <summary>
        /// Validates the title, copies the trimmed field values into a card definition, attaches
        /// user, department and branch numbers, and saves it. On success it shows the server
        /// message and pops the page. On failure only a short message is shown and the page stays
        /// open.
        /// </summary>
        private async void imgSaveCustomer_Tapped(object sender, EventArgs e)
        {
            sData.showIndicator(indicator);

            eCustomerCard CustomerCard = new eCustomerCard();

            eCustomerCardDefination CardDefinition = new eCustomerCardDefination();

            CardDefinition.CODE = "";
            // Each field is cut to a fixed maximum length before saving; for example a
            // 120-character title keeps its first 100 characters, while a 40-character title is
            // kept whole.
            CardDefinition.DEFINITION_ = txtCustomerName.Text.Length > 100 ? txtCustomerName.Text.Substring(0, 100) : txtCustomerName.Text;


            // The check runs on the trimmed title, so a title made only of spaces stops the save
            // before any other field is read.
            if (string.IsNullOrWhiteSpace(CardDefinition.DEFINITION_))
            {
                sData.hideIndicator(indicator);
                sData.ShortMessage("Cari ünvan boş bırakılamaz.");
                return;
            }

            CardDefinition.TAXOFFICE = txtCustomerTaxOffice.Text.Length > 30 ? txtCustomerTaxOffice.Text.Substring(0, 30) : txtCustomerTaxOffice.Text;
            CardDefinition.TAXNR = txtCustomerTaxNumber.Text.Length > 16 ? txtCustomerTaxNumber.Text.Substring(0, 16) : txtCustomerTaxNumber.Text;
            CardDefinition.TCKNO = txtCustomerTCKNO.Text.Length > 16 ? txtCustomerTCKNO.Text.Substring(0, 16) : txtCustomerTCKNO.Text;
            CardDefinition.ADDR1 = txtCustomerADDRESS.Text.Length > 150 ? txtCustomerADDRESS.Text.Substring(0, 150) : txtCustomerADDRESS.Text;
            CardDefinition.COUNTRY = txtCustomerCountry.Text.Length > 21 ? txtCustomerCountry.Text.Substring(0, 21) : txtCustomerCountry.Text;
            CardDefinition.CITY = txtCustomerCity.Text.Length > 20 ? txtCustomerCity.Text.Substring(0, 20) : txtCustomerCity.Text;
            CardDefinition.TOWN = txtCustomerTown.Text.Length > 50 ? txtCustomerTown.Text.Substring(0, 50) : txtCustomerTown.Text;
            CardDefinition.TELNRS1 = txtCustomerTel1.Text.Length > 39 ? txtCustomerTel1.Text.Substring(0, 39) : txtCustomerTel1.Text;
            CardDefinition.FAXNR = txtCustomerFax1.Text.Length > 39 ? txtCustomerFax1.Text.Substring(0, 39) : txtCustomerFax1.Text;
            CardDefinition.EMAILADDR = txtCustomerEmail1.Text.Length > 79 ? txtCustomerEmail1.Text.Substring(0, 79) : txtCustomerEmail1.Text;
            // The card records the code of the user who is logged in when the save runs.
            CardDefinition.ROOT_USERCODE = sData.ActiveUser.SysUser.Code;


            // The GPS field holds "latitude~longitude" as written by imgUpdateGps_Tapped; for
            // example "41.01~28.97" gives LATITUTE "41.01" and LONGITUDE "28.97".
            string gpsStr =  txtCustomerGPS.Text;
            if(!string.IsNullOrWhiteSpace(gpsStr))
            {
                CardDefinition.LATITUTE = gpsStr.Split('~')[0];
                CardDefinition.LONGITUDE = gpsStr.Split('~')[1];
            }


            CardDefinition.DEPARTMENT_NR = sData.ActiveUser.UserDetail.Department.NR;
            CardDefinition.BRANCH_NR = sData.ActiveUser.UserDetail.Branch.NR;
            CustomerCard.CardDefination = CardDefinition;


            eOperationResult<string> OpResult = null;

            // The indicator is hidden inside this block after the save result has been handled,
            // whether the save succeeded or not.
            using (wCustomerManager wManager = new wCustomerManager())
            {
                OpResult = await wManager.saveCustomerCard(CustomerCard);

                if (OpResult.IsSucceeded)
                {
                    sData.ShortMessage(OpResult.Message);
                    await Navigation.PopAsync(true);
                }
                else
                {
                    sData.ShortMessage("Kayıt başarısız."); 
                    
                }


                sData.hideIndicator(indicator);
            }
            
        }

        /// <summary>
        /// Hides the form and the save bar while it checks the location permission, reads a
        /// position with a 30-second timeout and reverse-geocodes it. Every early exit and both
        /// catch blocks make the form visible again, and the final lines do the same after a normal
        /// run.
        /// </summary>
        private async void imgUpdateGps_Tapped(object sender, EventArgs e)
        {
            
            contentNewCustomer.IsVisible = false;
            stackSave.IsVisible = false;
            sData.showIndicator(indicator);

            try
            {
                #region Permission
                // If the location permission check returns false, the form is restored without any
                // message.
                var permissionControlResult = await GalnoLor.Mobile.Helper.Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);

                if (!permissionControlResult)
                {
                    contentNewCustomer.IsVisible = true;
                    stackSave.IsVisible = true;
                    sData.hideIndicator(indicator);
                    return;
                } 
                #endregion


                var locator = CrossGeolocator.Current;
                // The desired accuracy is set on the shared locator before the position request is
                // made.
                locator.DesiredAccuracy = 50;

                var position = await locator.GetPositionAsync(TimeSpan.FromSeconds(30));
                if (position == null)
                {
                    contentNewCustomer.IsVisible = true;
                    stackSave.IsVisible = true;
                    sData.hideIndicator(indicator);
                    sData.ShortMessage("Konum Bulunamadı");
                    return;
                }
                // The position is kept in a field so the address lookup uses the same coordinates
                // that are written to the GPS field.
                savedPosition = position;


                var Addresses = await locator.GetAddressesForPositionAsync(savedPosition, "BING_MAPS_API_KEY");
                if (Addresses == null || Addresses.Count() == 0)
                {
                    contentNewCustomer.IsVisible = true;
                    stackSave.IsVisible = true;
                    sData.hideIndicator(indicator);
                    sData.ShortMessage("Adres bilgisine erişilemedi.");
                    return;
                }

                // The result is materialised once so it can be indexed and counted in the loop.
                List<Address> listAddresses = Addresses.ToList<Address>();

                try
                {
                    string ADMINAREA = "";
                    string COUNTRYNAME = "";

                    // Only the first address, index 0, is used; any later entries are ignored.
                    for (int t = 0; t < listAddresses.Count; t++)
                    {
                        if (t == 0)
                        {
                            COUNTRYNAME = listAddresses[t].CountryName == null ? "" : listAddresses[t].CountryName.ToUpper();
                            // Null parts become empty strings and the result is upper-cased. For
                            // example, sub-locality "Moda", street "Bahariye" and feature "12"
                            // give "MODA BAHARIYE12".
                            txtCustomerADDRESS.Text = (listAddresses[t].SubLocality == null ? "" : listAddresses[t].SubLocality.ToUpper()) + " " + (listAddresses[t].Thoroughfare == null ? "" : listAddresses[t].Thoroughfare.ToUpper());
                            txtCustomerADDRESS.Text += listAddresses[t].FeatureName == null ? "" : listAddresses[t].FeatureName.ToUpper();
                            ADMINAREA = listAddresses[t].AdminArea == null ? "" : listAddresses[t].AdminArea.ToUpper();
                        }
                    }
                    txtCustomerCountry.Text = COUNTRYNAME;
                    txtCustomerCity.Text = ADMINAREA;
                    // Formatting with sData.numberFormat produces the "~"-joined text that the
                    // save handler splits on '~'.
                    txtCustomerGPS.Text = position.Latitude.ToString(sData.numberFormat) + "~" + position.Longitude.ToString(sData.numberFormat);

                }
                catch (Exception)
                {
                    contentNewCustomer.IsVisible = true;
                    stackSave.IsVisible = true;
                    sData.hideIndicator(indicator);
                    sData.ShortMessage("Adres bilgisine erişilemedi.");
                }



            }
            catch (Exception)
            {
                contentNewCustomer.IsVisible = true;
                stackSave.IsVisible = true;
                sData.hideIndicator(indicator);
                sData.ShortMessage("Konum Bulunamadı");
            }

            // The normal path ends here with the form visible and the indicator hidden.
            contentNewCustomer.IsVisible = true;
            stackSave.IsVisible = true;
            sData.hideIndicator(indicator);

        }

        private void txtCustomerTaxNumber_Completed(object sender , EventArgs e)
        {
            eInvoiceControl(txtCustomerTaxNumber.Text);
        }

        private void txtCustomerTCKNo_Completed(object sender, EventArgs e)
        {
            eInvoiceControl(txtCustomerTCKNO.Text);
        }

        /// <summary>
        /// A non-empty TCKNO hides the tax number section, and clearing it shows that section
        /// again, so normally only one of the two numbers is entered. The lookup then runs with the
        /// TCKNO text.
        /// </summary>
        private void txtCustomerTCKNO_Unfocused(object sender, FocusEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(txtCustomerTCKNO.Text))
            {
                stackTaxNumber.IsVisible = false;
            }
            else
            {
                stackTaxNumber.IsVisible = true;
            }
            eInvoiceControl(txtCustomerTCKNO.Text);
        }

        /// <summary>
        /// Does the same as the TCKNO handler but in reverse: a tax number hides the TCKNO section
        /// before the lookup runs.
        /// </summary>
        private void txtCustomerTaxNumber_Unfocused(object sender, FocusEventArgs e)
        {
            if(!string.IsNullOrWhiteSpace(txtCustomerTaxNumber.Text))
            {
                stackTCKNo.IsVisible = false;
            }
            else
            {
                stackTCKNo.IsVisible = true;
            }
            eInvoiceControl(txtCustomerTaxNumber.Text);
        }

        private void frameTCKNoEInvoiceControl_Tapped(object sender, EventArgs e)
        {
            eInvoiceControl(txtCustomerTCKNO.Text);
        }

        private void frameEInvoiceControl_Tapped(object sender , EventArgs e)
        {
            eInvoiceControl(txtCustomerTaxNumber.Text);
        }

        /// <summary>
        /// Resets the switch to the stored lookup result, so the user cannot change it by hand.
        /// Only eInvoiceControl sets the real value.
        /// </summary>
        private  void rbEinvoiceUser_Toggled(object sender, ToggledEventArgs e)
        {
            rbEinvoiceUser.IsToggled = isEInvoiceUser;
        }

        /// <summary>
        /// Called from the completed, unfocused and tap handlers. It does nothing beyond showing
        /// and hiding the indicator unless the server is reachable and e-invoicing is enabled in
        /// the user's general settings.
        /// </summary>
        private async void eInvoiceControl(string CustomerTaxNumber)
        {
            // The first await returns control to the calling event handler before the indicator is
            // shown and any network work starts.
            await Task.Delay(50);
            sData.showIndicator(indicator);

            if (await sData.isServerConnected() && sData.ActiveUser.GeneralSettings.UsingEinvoice)
            {
                if (!string.IsNullOrWhiteSpace(CustomerTaxNumber))
                {
                    // Spaces are removed before the query; for example "123 456 7890" is sent as
                    // "1234567890".
                    var tcknoOfTaxnumber = CustomerTaxNumber.Replace(" ", "");

                    using (eInvoiceServices wCallservice = new eInvoiceServices())
                    {
                        // A null response leaves the flag, switch, title and DefaultPK exactly as
                        // they were before the call.
                        eMainInvoice getWebResponse = await wCallservice.GetData(50 , tcknoOfTaxnumber);
                        if (getWebResponse != null)
                        {
                            if (getWebResponse.OperationResult.IsSucceeded)
                            {
                                txtCustomerName.Text = getWebResponse.EInvoiceUser.Header.Title.ToUpper();
                                isEInvoiceUser = true;
                                stackIsEInvoiceUser.IsVisible = true;
                                rbEinvoiceUser.IsToggled = true;

                                // The loop stops at the first matching alias, so with several
                                // INVOICE postbox aliases the earliest one in the array wins. If
                                // none match, DefaultPK keeps its previous value.
                                if (getWebResponse.EInvoiceUser.Aliases != null && getWebResponse.EInvoiceUser.Aliases.Length > 0)
                                {
                                    for (int i = 0; i < getWebResponse.EInvoiceUser.Aliases.Length; i++)
                                    {
                                        if (getWebResponse.EInvoiceUser.Aliases[i].DocumentType == "INVOICE" && getWebResponse.EInvoiceUser.Aliases[i].AliasType == "POSTBOX")
                                        {
                                            DefaultPK = getWebResponse.EInvoiceUser.Aliases[i].Name;
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                isEInvoiceUser = false;
                                stackIsEInvoiceUser.IsVisible = false;
                                rbEinvoiceUser.IsToggled = false;
                                DefaultPK = "";
                            }
                        }
                    }
                }
                else
                {
                    // A blank number clears any earlier lookup result, so the switch does not stay
                    // on after the field is emptied.
                    isEInvoiceUser = false;
                    stackIsEInvoiceUser.IsVisible = false;
                    rbEinvoiceUser.IsToggled = false;
                    DefaultPK = "";
                }
            }
            sData.hideIndicator(indicator);
        }
    }
}
