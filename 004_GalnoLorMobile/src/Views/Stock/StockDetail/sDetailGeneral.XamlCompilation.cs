using GalnoLor.Mobile.Helper;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock.StockDetail
{
	public partial class sDetailGeneral : CustomControls.mCntPage
	{
	}
}
