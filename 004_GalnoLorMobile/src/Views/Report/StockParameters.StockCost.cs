/*
 * Adds nothing to the StockParameters page and declares StockCost, a mutable code-and-name pair.
 */
using GalnoLor.Mobile.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace GalnoLor.Mobile.Views.Report
{
    public partial class StockParameters : mCntPage
    {
    }



    /// <summary>
    /// Internal, so only this assembly can create or read it.
    /// </summary>
    internal class StockCost
	{
        public string Code { get; set;}

        public string Name { get; set; }

    }
}
