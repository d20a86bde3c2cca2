/*
 * Shows the totals page for the active fiche and lets the user edit its header fields. Pick lists
 * come from the general local database, the fiche comes from the fiche local database, and
 * showTotals copies the fiche's values into labels and pickers. The constructor loads the pay
 * plans, salesmen, projects and conditions before the first showTotals, because showTotals looks
 * up display names in those cached lists. OnAppearing subscribes to the discount and salesman
 * popup messages and reloads the fiche; OnDisappearing calls tempRecordForTotal for an active
 * fiche and drops both subscriptions.
 */
using System;
using System.Linq;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using GalnoLor.EntityMain.Common.PayPlan;
using GalnoLor.Mobile.Helper;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.SQLiteManager.General;
using GalnoLor.EntityMain.Common.Warehouse;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using GalnoLor.EntityMain.Common.Project;
using GalnoLor.EntityMain.Common.Condition;
using GalnoLor.Mobile.Views.Report;

namespace GalnoLor.Mobile.Views.Fiche
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FicheTotal : CustomControls.mCntPage
    {
        /// <summary>
        /// Working copy of the fiche. It is reloaded from the local database in the constructor, in
        /// OnAppearing and when the discount popup reports, and the e-document picker handler
        /// writes E_DOCUMENT_TYPE into it.
        /// </summary>
        eTempFiche _Fiche;
        /// <summary>
        /// Last salesman received from the salesman popup, which may send null.
        /// </summary>
        eSalesman _Salesman;

        /// <summary>
        /// Lists read from the general local database. Lookups match fiche codes to entries and put
        /// the entries' display names into pickers or labels; the warehouse list is re-read for the
        /// fiche's branch on every showTotals.
        /// </summary>
        List<ePayPlan> _PayPlanList;
        List<eWareHouse> _WarehouseList;
        List<eSalesman> _SalesmanList;
        List<eProject> _ProjectList;
        List<eKosulMaster> _KosulMasterList;

        public FicheTotal()
        {
            InitializeComponent();

            // VAT rate stays read-only while the page is built; OnAppearing makes it editable
            // again.
            txtVatRate.IsEditable = false;

            Icon = "totalFiche.png";
            Title = "Toplam";

            // These loads must come before showTotals, which selects picker items by name from
            // these lists.
            GetPayPlanList();
            GetSalesmanList();
            GetProjectList();
            GetConditionMasterList();

            sData.hideIndicator(indicator);

            if (sData.ActiveFiche != null)
            {
                using (FicheLocalDB db = new FicheLocalDB())
                {
                    // When the fiche has a condition code, SetConditionGeneralDiscount is called
                    // and the fiche is read again, so the totals shown are the ones stored after
                    // that call.
                    _Fiche = db.GetFicheLocalDB(sData.ActiveFiche.Source, sData.ActiveFiche.FicheID);
                    if (!string.IsNullOrWhiteSpace(_Fiche.CONDITION_CODE))
                        db.SetConditionGeneralDiscount(_Fiche);
                    _Fiche = db.GetFicheLocalDB(sData.ActiveFiche.Source, sData.ActiveFiche.FicheID);
                    showTotals(_Fiche);
                }
            }

            // The e-document picker is enabled only when the user may change the document type and
            // either e-invoice or e-archive is in use.
            PickerEDocumentType.IsEnabled = sData.ActiveUser.AuthorizationDetail.ChangeDocumentType && (sData.ActiveUser.GeneralSettings.UsingEinvoice || sData.ActiveUser.GeneralSettings.UsingEArchieve);
            PickerWarehouse.IsEnabled = sData.ActiveUser.AuthorizationDetail.AuthWarehouse;
            PickerPaymentPlan.IsEnabled = sData.ActiveUser.AuthorizationDetail.ChangeFichePayplan;
            stackCondition.IsVisible = sData.ActiveUser.GeneralSettings.UseCondition;
            // _Fiche is only loaded when sData.ActiveFiche is not null, so it may still be null
            // here.
            dtExpiryDate.IsEnabled = string.IsNullOrWhiteSpace(_Fiche?.CONDITION_CODE);

            // Runs after showTotals, so when the user's own project code matches a project, it
            // replaces the project taken from the fiche.
            if (!string.IsNullOrWhiteSpace(sData.ActiveUser.UserDetail.ProjectCode))
            {
                var Project = _ProjectList == null ? null : _ProjectList.FirstOrDefault(x => x.CODE == sData.ActiveUser.UserDetail.ProjectCode);

                if (Project != null)
                {
                    PickerProject.SelectedItem = Project.NAME;
                }
            }
        }

        private void GetPayPlanList()
        {
            using (GeneralLocalDB db = new GeneralLocalDB())
            {
                _PayPlanList = db.GetPayPlanList();
            }

            // A null or empty list leaves the picker with no items.
            if (_PayPlanList != null && _PayPlanList.Count > 0)
            {
                foreach (ePayPlan payplan in _PayPlanList)
                {
                    PickerPaymentPlan.Items.Add(payplan.DEFINITION_);
                }
            }
        }

        /// <summary>
        /// Clears the picker first because showTotals calls this on every refresh. It preselects
        /// the first warehouse, and showTotals replaces that with the fiche's warehouse when it
        /// finds one.
        /// </summary>
        private void GetWarehouseList(int BranchNumber)
        {
            using (GeneralLocalDB db = new GeneralLocalDB())
            {
                _WarehouseList = db.GetWareHouseList(BranchNumber);
            }

            PickerWarehouse.Items.Clear();

            if (_WarehouseList != null && _WarehouseList.Count > 0)
            {
                foreach (eWareHouse WareHouse in _WarehouseList)
                {
                    PickerWarehouse.Items.Add(WareHouse.NAME);
                }

                PickerWarehouse.SelectedItem = _WarehouseList[0].NAME;
            }
        }

        /// <summary>
        /// Salesmen are not loaded into a picker; the list is only used to build the salesman label
        /// text.
        /// </summary>
        private void GetSalesmanList()
        {
            using (GeneralLocalDB db = new GeneralLocalDB())
                _SalesmanList = db.GetSalesmanList();
        }

        private void GetProjectList()
        {
            using (GeneralLocalDB db = new GeneralLocalDB())
            {
                _ProjectList = db.GetProjectList();

                if (_ProjectList != null && _ProjectList.Count > 0)
                {
                    foreach (eProject Project in _ProjectList)
                    {
                        PickerProject.Items.Add(Project.NAME);
                    }

                    // A blank first entry lets the user pick no project. It is added only when at
                    // least one project exists.
                    PickerProject.Items.Insert(0, "");
                }
            }
        }

        private void GetConditionMasterList()
        {
            using (GeneralLocalDB db = new GeneralLocalDB())
                _KosulMasterList = db.GetMasterConditionList();
        }

        /// <summary>
        /// Each subscription here is removed in OnDisappearing, so every visit to the page holds
        /// one subscription per message.
        /// </summary>
        protected override void OnAppearing()
        {
            MessagingCenter.Subscribe<GeneralDiscount, eTempFiche>(this, "popGeneralDiscount", (page, fiche) =>
            {
                using (FicheLocalDB db = new FicheLocalDB())
                {
                    // The fiche is reloaded by the SOURCE and ID carried in the message, so the
                    // totals reflect the stored discount.
                    _Fiche = db.GetFicheLocalDB(fiche.SOURCE, fiche.ID);
                    showTotals(_Fiche);
                }

            });

            MessagingCenter.Subscribe<popSalesmanCard, eSalesman>(this, "popSalesman", (page, Salesman) =>
            {
                _Salesman = Salesman;

                if (_Salesman != null)
                {
                    // Label format is CODE~DEFINITION_, the same format showTotals uses.
                    lblPickerSalesman.Text = _Salesman.CODE + "~" + Salesman.DEFINITION_;

                    // When separate salesman codes per line are not allowed, every line of the
                    // fiche is given the chosen code through UpdateLine, and the result of each
                    // update is not checked.
                    if (!sData.ActiveUser.GeneralSettings.DifferentSalesmanCode)
                    {
                        using (FicheLocalDB db = new FicheLocalDB())
                        {
                            var Items = db.GetLineList(_Fiche.ID);

                            if (Items != null && Items.Count > 0)
                            {
                                Model.eOperationResult<Model.lorlarixProcess.ItemLine.eTempItemLine> result;

                                for (int i = 0; i < Items.Count; i++)
                                {
                                    var line = Items[i];
                                    line.SALESMAN_CODE = _Salesman.CODE;

                                    db.UpdateLine(line, true, out result);
                                }
                            }
                        }
                    }
                }
            });

            // Reloaded on every appearance so changes made on other tabs of the fiche show here.
            if (sData.ActiveFiche != null)
            {
                using (FicheLocalDB db = new FicheLocalDB())
                {
                    _Fiche = db.GetFicheLocalDB(sData.ActiveFiche.Source, sData.ActiveFiche.FicheID);
                    showTotals(_Fiche);
                }
            }

            sData.hideIndicator(indicator);

            txtVatRate.IsEditable = true;
            // VAT status can be changed only while the fiche has no lines.
            PickerVatStatus.IsEnabled = !ListControl();

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Saving happens only for a fiche whose status is Aktif.
            if (_Fiche != null && _Fiche.STATUS == (int)eFicheStatus.Aktif)
            {
                tempRecordForTotal();
            }

            MessagingCenter.Unsubscribe<GeneralDiscount, eTempFiche>(this, "popGeneralDiscount");
            MessagingCenter.Unsubscribe<popSalesmanCard, eSalesman>(this, "popSalesman");
            base.OnDisappearing();
        }

        private void showTotals(eTempFiche Fiche)
        {
            using (FicheLocalDB db = new FicheLocalDB())
            {
                if (Fiche != null)
                {
                    // Sources 1 and 2 show the document type and e-document pickers; every other
                    // source shows the order document type instead.
                    if (Fiche.SOURCE == 1 || Fiche.SOURCE == 2)
                    {
                        stackOrderDocumentType.IsVisible = false;
                        stackDocumentType.IsVisible = true;
                        stackEDocumentType.IsVisible = true;
                    }
                    else
                    {
                        stackOrderDocumentType.IsVisible = true;
                        stackDocumentType.IsVisible = false;
                        stackEDocumentType.IsVisible = false;
                    }

                    // The delivery date is shown only for sources 3 and 5.
                    stackDeliveryDate.IsVisible = (Fiche.SOURCE == 3 || Fiche.SOURCE == 5);

                    // Amounts are formatted with the number of decimals from sData.TotalDecimal().
                    lblProductTotal.Text = sData.convertStringFromDouble(sData.TotalDecimal(), Fiche.BRUT_TOTAL);
                    lblItemDiscountTotal.Text = sData.convertStringFromDouble(sData.TotalDecimal(), Fiche.LINE_DISCOUNTS);
                    // The general discount label shows the sum of the three general discount
                    // totals.
                    lblGenDiscTotal.Text = sData.convertStringFromDouble(sData.TotalDecimal(), Fiche.GENDISC1TOTAL + Fiche.GENDISC2TOTAL + Fiche.GENDISC3TOTAL);
                    lblSubTotal.Text = sData.convertStringFromDouble(sData.TotalDecimal(), Fiche.SUBTOTAL);
                    lblVatTotal.Text = sData.convertStringFromDouble(sData.TotalDecimal(), Fiche.VAT_TOTAL);
                    lblGeneralTotal.Text = sData.convertStringFromDouble(sData.TotalDecimal(), Fiche.GENERAL_TOTAL);

                    lblFicheDate.Text = sData.DateStringFromDatabase(Fiche.DATE);
                    txtDocumentNumber.Text = Fiche.DOCUMENT_NUMBER;
                    txtExp1.Text = Fiche.GEN_EXPL1;
                    txtExp2.Text = Fiche.GEN_EXPL2;
                    txtExp3.Text = Fiche.GEN_EXPL3;
                    txtExp4.Text = Fiche.GEN_EXPL4;
                    txtExp5.Text = Fiche.GEN_EXPL5;
                    txtVatRate.Text = Fiche.VAT_RATE.ToString("N2");
                    lblFicheTime.Text = Fiche.TIME;

                    dtDeliveryDate.Date = sData.DateTimeFromDatabase(Fiche.DELIVERYDATE);
                    dtExpiryDate.Date = sData.DateTimeFromDatabase(Fiche.EXP_DATE);

                    var PayPlan = _PayPlanList == null ? null : _PayPlanList.FirstOrDefault(z => z.CODE == Fiche.PAYMENT_CODE);
                    if (PayPlan != null)
                        PickerPaymentPlan.SelectedItem = PayPlan.DEFINITION_;

                    var Project = _ProjectList == null ? null : _ProjectList.FirstOrDefault(z => z.CODE == Fiche.PROJECT_CODE);
                    if (Project != null)
                        PickerProject.SelectedItem = Project.NAME;

                    GetWarehouseList(Fiche.BRANCH_NR);
                    var wareHouse = _WarehouseList == null ? null : _WarehouseList.FirstOrDefault(z => z.NR == Fiche.WAREHOUSE_NR);
                    if (wareHouse != null)
                        PickerWarehouse.SelectedItem = wareHouse.NAME;

                    var salesman = _SalesmanList == null ? null : _SalesmanList.FirstOrDefault(z => z.CODE == Fiche.SALESMAN_CODE);
                    if (salesman != null)
                        lblPickerSalesman.Text = salesman.CODE + "~" + salesman.DEFINITION_;

                    // Codes map to picker texts whose first character is the code. DOCUMENT_TYPE 2
                    // gives "2-Açık" and any other value gives "4-İade". ORDER_DOCUMENT_TYPE "X"
                    // gives domestic and anything else gives "E". VAT_STATUS "H" gives excluded
                    // and anything else gives included. E_DOCUMENT_TYPE values other than 0 and 1
                    // all show as "2-E-Arşiv".
                    PickerDocumentType.SelectedItem = Fiche.DOCUMENT_TYPE == 2 ? "2-Açık" : "4-İade";
                    PickerOrderDocumentType.SelectedItem = Fiche.ORDER_DOCUMENT_TYPE == "X" ? "X-Yurt İçi" : "E-Yurt Dışı";
                    PickerVatStatus.SelectedItem = Fiche.VAT_STATUS == "H" ? "H-Hariç" : "E-Dahil";
                    PickerEDocumentType.SelectedItem = Fiche.E_DOCUMENT_TYPE == 0 ? "0-Normal" : Fiche.E_DOCUMENT_TYPE == 1 ? "1-E-Fatura" : "2-E-Arşiv";

                    // When no condition matches, the label keeps its previous text.
                    var kosulMaster = _KosulMasterList == null ? null : _KosulMasterList.FirstOrDefault(x => x.KOSUL_KOD == Fiche.CONDITION_CODE);

                    if (kosulMaster != null)
                    {
                        lblCondition.Text = kosulMaster.ACIKLAMA;
                    }
                }
                else
                {
                    // A missing fiche shows a short message and leaves every control as it was.
                    sData.ShortMessage("Fiş bilgisine ulaşılamadı.");
                }
            }
        }

        private void framePickerSalesman_Tapped(object sender, EventArgs e)
        {
            // The popup opens only for users allowed to change the salesman code, after a 50 ms
            // delay on the main thread.
            if (sData.ActiveUser.AuthorizationDetail.ChangeSalesmanCode)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(50);
                    await Navigation.PushPopupAsync(new popSalesmanCard());
                });
            }
        }
        /// <summary>
        /// Accepts an e-document type only when it is normal or matches the customer's kind; any
        /// other choice resets the picker to the fiche's stored type.
        /// </summary>
        private void PickerEDocumentType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PickerEDocumentType.SelectedIndex != -1)
            {
                var eDocType = PickerEDocumentType.SelectedItem.ToString();

                if (!string.IsNullOrWhiteSpace(eDocType))
                {
                    // The code is read from the first character of the item text, so "1-E-Fatura"
                    // gives 1.
                    var selectedType = Convert.ToInt32(eDocType.Substring(0, 1));
                    // Gives 1 for an e-invoice customer, else 2 for an e-archive customer, else 0.
                    // If both flags are 1, the result is 1.
                    int customerType = _Fiche.IS_EINVOCE_CUSTOMER == 1 ? 1 : _Fiche.IS_EARCHIEVE_CUSTOMER == 1 ? 2 : 0;

                    // Normal (0) is always accepted. For example, an e-archive customer
                    // (customerType 2) choosing "1-E-Fatura" is not accepted, and the picker is
                    // set back to the text of the stored E_DOCUMENT_TYPE.
                    if (selectedType == 0)
                    {
                        _Fiche.E_DOCUMENT_TYPE = selectedType;
                        return;
                    }
                    else if (selectedType == customerType)
                    {
                        _Fiche.E_DOCUMENT_TYPE = selectedType;
                        return;
                    }
                    else
                    {
                        PickerEDocumentType.SelectedItem = (_Fiche.E_DOCUMENT_TYPE == 0 ? "0-Normal" : _Fiche.E_DOCUMENT_TYPE == 1 ? "1-E-Fatura" : "2-E-Arşiv");
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the fiche has at least one line, and false when GetLineList returns
        /// null or an empty list.
        /// </summary>
        private bool ListControl()
        {
            using (FicheLocalDB db = new FicheLocalDB())
            {
                var items = db.GetLineList(_Fiche.ID);

                if (items != null && items.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
