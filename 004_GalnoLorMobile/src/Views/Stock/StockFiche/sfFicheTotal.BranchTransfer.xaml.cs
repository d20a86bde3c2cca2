/*
 * Lets the user set up a stock transfer between two branches. Picking a main branch resets the
 * period, finds that branch's default warehouse number and builds a new _stockFicheTransferService
 * from the branch, the chosen project and the user's MINID. It then fills the main warehouse
 * picker. Picking a target branch adds the target fields to that shared instance and fills the
 * target warehouse picker.
 */
using GalnoLor.BusinessLayer.DorlevelIntegrator.JsonImplementations;
using GalnoLor.EntityMain;
using GalnoLor.Mobile.Helpers;
using GalnoLor.Mobile.ServiceMobile;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock.StockFiche
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class sfFicheTotal : CustomControls.mCntPage
    {
        public sfFicheTotal()
        {
            InitializeComponent();
        }

        void PickerMainBranch_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            StockFicheTransferService.SelectPeriodService();

            // The query yields the selected BNUMBER only if it appears in _voBranches, and the
            // type's default otherwise. That result is what gets turned into the default warehouse
            // number.
            var decDefaultWarehouse = (new CurrentModelService()).GetBranchCodeByOnlyNumberAccountService((from x in _voBranches where x.BNUMBER == ((VOBranch)PickerMainBranch.SelectedItem).BNUMBER select x.BNUMBER).FirstOrDefault());
            // Nothing more is set up unless a project is picked and present in _voProjects, since
            // its fields are read below.
            var voProjectCurrent = PickerProject.SelectedItem == null ? null : (from x in _voProjects where x.SUB_PROJECT_NUMBER == ((VOSubProject)PickerProject.SelectedItem).SUB_PROJECT_NUMBER select x).FirstOrDefault();
            if (voProjectCurrent == null)
                return;

            // This is a fresh instance, so any target branch fields set earlier are dropped and
            // must be picked again.
            _stockFicheTransferService = new StockFicheTransferService()
            {
                BRANCHID = ((VOBranch)PickerMainBranch.SelectedItem).BID,
                BRANCHNUMBER = ((VOBranch)PickerMainBranch.SelectedItem).BNUMBER,
                PROJECTID = voProjectCurrent.SPROJECTID,
                PROJECTNUMBER = voProjectCurrent.SUB_PROJECT_NUMBER,
                MINID = Convert.ToInt32(_user.MINID),
                WAREHOUSENUMBER = decDefaultWarehouse,
            };

            // Lists the warehouses for the chosen branch ID, with the looked-up default number
            // passed along.
            PickerMainWarehouse.ItemsSource = LoadWarhouses(decDefaultWarehouse, ((VOBranch)PickerMainBranch.SelectedItem).BID);
        }

        void PickerTargetBranch_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var decDefaultWarhouseNumber = (new CurrentModelService()).GetBranchCodeByOnlyNumberAccountService((from x in _voBranches where x.BNUMBER == ((VOBranch)PickerTargetBranch.SelectedItem).BNUMBER select x.BNUMBER).FirstOrDefault());
            // These go onto the instance the main-branch handler last built, so that handler runs
            // again only at the cost of these values.
            _stockFicheTransferService.TARGETBRANCHID = ((VOBranch)PickerTargetBranch.SelectedItem).BID;
            _stockFicheTransferService.TARGETBRANCHNUMBER = ((VOBranch)PickerTargetBranch.SelectedItem).BNUMBER;
            _stockFicheTransferService.TARGETWAREHOUSENUMBER = decDefaultWarhouseNumber;
            PickerTargetWarehouse.ItemsSource = LoadWarhouses(decDefaultWarhouseNumber, ((VOBranch)PickerTargetBranch.SelectedItem).BID);
        }
    }
}
