/*
 * Shows visits of one status for a chosen date range and lets the user open a visit's details or
 * its location. The segment control fills both date pickers, and any change to the segment or a
 * picker reloads the list through GetVisitList. Visits with the Taslak status come from the local
 * database and all others come from the visit service. The loaded list is kept unfiltered in
 * _VisitList, and TextChanged filters it by the search text before binding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.Visit;
using GalnoLor.Mobile.SQLiteManager.Visit;
using GalnoLor.Mobile.Worker.Visit;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Visit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VisitListPage : mCntPage
    {
        /// <summary>
        /// Holds the last loaded, unfiltered list; TextChanged always filters from it, so clearing
        /// the search shows every row again without a reload.
        /// </summary>
        List<eVisit> _VisitList;

        /// <summary>
        /// Fixed for the page's lifetime; it picks the data source in GetVisitList and is sent as
        /// the Status filter.
        /// </summary>
        int _VisitStatus;

        public VisitListPage(int VisitStatus)
        {
            // Stored before anything below can start a load, because GetVisitList reads it.
            _VisitStatus = VisitStatus;

            InitializeComponent();

            Title = "Ziyaret Listesi";

            // Subscribing before the SelectedSegment assignment lets that assignment reach the
            // handler, which fills the pickers and loads the first list.
            SegDateControl.ValueChanged += SegDateControl_ValueChanged;

            SegDateControl.SelectedSegment = 0;

            sData.hideIndicator(indicator);
        }

        private void SegDateControl_ValueChanged(object sender, EventArgs e)
        {
            string beginDate = "";
            string endDate = "";

            // The segment index becomes a begin and end date string pair, which is parsed into the
            // pickers; GetVisitList reads only the pickers, so they are the single source of the
            // range.
            sData.GetDateStringForReport(SegDateControl.SelectedSegment, out beginDate, out endDate);

            dtBeginDate.Date = sData.DateTimeFromScreen(beginDate);
            dtEndDate.Date = sData.DateTimeFromScreen(endDate);

            GetVisitList();
        }

        private void dtBeginDate_DateSelected(object sender, DateChangedEventArgs e)
        {
            GetVisitList();
        }

        private void dtEndDate_DateSelected(object sender, DateChangedEventArgs e)
        {
            GetVisitList();
        }

        private async void lstVisitList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null at the end of this handler raises ItemSelected again
            // with no item, and this guard ignores that second call.
            if (lstVisitList.SelectedItem == null)
                return;

            var selectedVisit = lstVisitList.SelectedItem as eVisit;

            // The result is the text of the tapped button; anything else, such as null, falls
            // through to the default case.
            var result = await DisplayActionSheet("Seçim.", "Vazgeç", null, "İncele", "Konumu Gör");

            if (result == "Vazgeç")
            {
                sData.hideIndicator(indicator);

                lstVisitList.SelectedItem = null;

                return;
            }

            sData.showIndicator(indicator);

            switch (result)
            {
                case "İncele":

                    // The short delay gives the indicator a moment to appear before the popup is
                    // pushed.
                    await Task.Delay(50);
                    await Navigation.PushPopupAsync(new popVisitDetail(selectedVisit));
                    sData.hideIndicator(indicator);

                    break;

                case "Konumu Gör":

                    // If permission is refused, the selection is cleared and the handler ends
                    // without opening the map.
                    var permission = await Permissions.CheckPermissions(Permission.Location);

                    if (!permission)
                    {
                        lstVisitList.SelectedItem = null;

                        return;
                    }

                    // Only Latitude is checked for text. Both coordinates are parsed with
                    // sData.numberFormat, and any parse or navigation exception is swallowed, so
                    // no map opens.
                    if (!string.IsNullOrWhiteSpace(selectedVisit.Latitude))
                    {
                        try
                        {
                            double lat = 0;
                            double lng = 0;

                            lat = Convert.ToDouble(selectedVisit.Latitude, sData.numberFormat);
                            lng = Convert.ToDouble(selectedVisit.Longtitude, sData.numberFormat);

                            await Navigation.PushAsync(new Customers.CustomerMap(lat, lng), true);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    sData.hideIndicator(indicator);

                    break;

                default:

                    break;
            }

            // Shared exit that hides the indicator and clears the selection, so the same row can
            // be tapped again.
            sData.hideIndicator(indicator);

            lstVisitList.SelectedItem = null;
        }

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e) { TextChanged(); }

        /// <summary>
        /// Matches the search text against customer code and name in lower case, upper case and as
        /// typed, and also against the salesman name. An empty search or empty list binds the list
        /// unchanged. For example, 12 loaded visits with 3 matches bind 3 rows and show "3 Adet"; a
        /// null list shows "0 Adet".
        /// </summary>
        void TextChanged()
        {
            var list = _VisitList;

            if (_VisitList != null && _VisitList.Count > 0)
            {
                if (!string.IsNullOrWhiteSpace(txtSearchBar.Text))
                {
                    string SearchText = txtSearchBar.Text;
                    list = _VisitList.Where(c => c.CustomerCode.ToLower().Contains(SearchText.ToLower()) || c.CustomerName.ToLower().Contains(SearchText.ToLower()) || c.SalesmanName.ToString().Contains(SearchText.ToLower())
                    || c.CustomerCode.ToUpper().Contains(SearchText.ToUpper()) || c.CustomerName.ToUpper().Contains(SearchText.ToUpper()) || c.SalesmanName.ToString().Contains(SearchText.ToUpper())
                    || c.CustomerCode.Contains(SearchText) || c.CustomerName.Contains(SearchText) || c.SalesmanName.ToString().Contains(SearchText)).ToList();
                }
            }

            lstVisitList.BindingContext = list;

            if (list != null)
            {
                int i = list.Count;

                lblItemCount.Text = i.ToString() + " Adet";
            }
            else
                lblItemCount.Text = "0 Adet";
        }

        /// <summary>
        /// Sets the date area's side padding from the page size. A tablet wider than 500 centres a
        /// 500-wide band: width 800 gives (800-500)/2 = 150 on each side. A narrower tablet or a
        /// portrait phone uses 5% (width 400 gives 20), and a landscape phone uses 10% (width 800
        /// gives 80). Other idioms leave the padding unchanged.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            double marginT = 0;

            if (Device.Idiom == TargetIdiom.Tablet)
            {
                if (width > 500)
                {
                    double size = (width - 350) / 2;

                    marginT = (width - 500) / 2;

                    stackDateGroup.Padding = new Thickness(marginT, 10, marginT, 15);
                }
                else
                {
                    marginT = (width * 5) / 100;

                    double marginS = (width * 15) / 100;

                    stackDateGroup.Padding = new Thickness(marginT, 10, marginT, 15);
                }
            }
            else if (Device.Idiom == TargetIdiom.Phone)
            {
                if (width < height)
                {
                    marginT = (width * 5) / 100;

                    double marginS = (width * 15) / 100;

                    stackDateGroup.Padding = new Thickness(marginT, 10, marginT, 15);
                }
                else
                {
                    marginT = (width * 10) / 100;

                    double marginS = (width * 30) / 100;

                    stackDateGroup.Padding = new Thickness(marginT, 10, marginT, 15);
                }
            }

            base.OnSizeAllocated(width, height);
        }

        /// <summary>
        /// Runs as async void from the event handlers, so overlapping loads can occur; both
        /// managers are disposed only after the awaited calls finish.
        /// </summary>
        private async void GetVisitList()
        {
            using (wVisitManager serviceVisit = new wVisitManager())
            {
                using (VisitLocalDB localVisit = new VisitLocalDB())
                {
                    await Task.Delay(50);

                    sData.showIndicator(indicator);

                    // Each picker date is formatted and then parsed back in the screen format,
                    // which leaves only the date part in the query.
                    var model = new eVisitSP()
                    {
                        Date1 = sData.DateTimeFromScreen(dtBeginDate.Date.Date.ToString(sData.DateStringFormatForScreen())),
                        Date2 = sData.DateTimeFromScreen(dtEndDate.Date.Date.ToString(sData.DateStringFormatForScreen())),
                        SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE,
                        OnlyOwnFiches = sData.ActiveUser.AuthorizationDetail.OnlyOwnFiches,
                        CompanyID = sData.Company.ID,
                        Status = _VisitStatus,
                    };

                    // Taslak visits are read synchronously from the local database; every other
                    // status is awaited from the service.
                    if (model.Status == (int)eVisitStatus.Taslak)
                    {
                        _VisitList = localVisit.GetList(model);
                    }
                    else
                    {
                        _VisitList = await serviceVisit.VisitList(model);
                    }

                    if (_VisitList != null)
                    {
                        for (int i = 0; i < _VisitList.Count; i++)
                        {
                            // StartDate, a database date, is rewritten in the screen date format
                            // before binding.
                            _VisitList[i].StartDate = sData.DateStringFromDatabase(_VisitList[i].StartDate);

                            // A visit with no customer code gets the prefix added to its name;
                            // since each load rebuilds the list from its source, the prefix
                            // appears only once.
                            if (string.IsNullOrWhiteSpace(_VisitList[i].CustomerCode))
                                _VisitList[i].CustomerName = "( YENİ MÜŞTERİ ) " + _VisitList[i].CustomerName;
                        }
                    }

                    // Re-applies the current search text, so a filter the user typed is kept after
                    // a reload.
                    TextChanged();

                    sData.hideIndicator(indicator);
                }
            }
        }
    }
}
