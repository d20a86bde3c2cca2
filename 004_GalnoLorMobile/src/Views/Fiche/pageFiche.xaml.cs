/*
 * Builds a four-tab fiche screen with info, item search, item list and totals tabs, and opens it
 * on the search tab. The page title is chosen from the active fiche's Source and TRCODE. Leaving
 * through the back button first asks the user to confirm.
 */
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.lorlarixProcess;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.SQLiteManager.General;
using GalnoLor.Mobile.Views.Fiche;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Fiche {
     [XamlCompilation(XamlCompilationOptions.Compile)]
     public partial class pageFiche : TabbedPage {
          /// <summary>
          /// The tab order matters: the index switch in the page-changed handler and CurrentPage =
          /// Children[1] both assume info is at 0, search at 1, list at 2 and totals at 3.
          /// </summary>
          public pageFiche(eTempFiche TempFiche) {
               InitializeComponent();
               Children.Add(new FicheInfo(TempFiche));
               Children.Add(new GalnoLor.Mobile.Views.Stock.SearchItem(0));
               Children.Add(new GalnoLor.Mobile.Views.Fiche.ItemList());
               Children.Add(new FicheTotal());
               // The handler is attached before CurrentPage is set, so the move to the search tab
               // raises it.
               this.CurrentPageChanged += PageFiche_CurrentPageChanged;
               CurrentPage = Children[1];
               // The title stays unset when there is no active fiche, or when Source is not 1, 2,
               // 3 or 5.
               if (GalnoLor.Mobile.Helper.sData.ActiveFiche != null) {
                    using (GeneralLocalDB db = new GeneralLocalDB()) {
                         eActiveFiche _ActiveFiche = sData.ActiveFiche;

                         // Each Source has one TRCODE that selects the first title, and any other
                         // TRCODE gives the second. For example, Source 2 with TRCODE 1 gives
                         // "Alış".
                         if (_ActiveFiche.Source == 1) {
                              if (_ActiveFiche.TRCODE == 1) {
                                   Title = "Satış";
                              } else {
                                   Title = "Alış";
                              }
                         } else if (_ActiveFiche.Source == 2) {
                              if (_ActiveFiche.TRCODE == 3) {
                                   Title = "Satış";
                              } else {
                                   Title = "Alış";
                              }
                         } else if (_ActiveFiche.Source == 3) {
                              if (_ActiveFiche.TRCODE == 6) {
                                   Title = "Müşteri Siparişi";
                              } else {
                                   Title = "Satıcı Siparişi";
                              }
                         } else if (_ActiveFiche.Source == 5) {
                              if (_ActiveFiche.TRCODE == 90) {
                                   Title = "Satış Teklifi";
                              } else {
                                   Title = "Alış Teklifi";
                              }
                         }
                    }
               }
          }

          private void PageFiche_CurrentPageChanged(object sender, System.EventArgs e) {
               // IndexOf returns -1 for a page not in Children, which falls to default; every case
               // is currently empty.
               int CurrentPageIndex = this.Children.IndexOf(this.CurrentPage);

               switch (CurrentPageIndex) {
                    case 1:
                         break;
                    case 2:
                         break;
                    case 3:
                         break;
                    default:
                         break;
               }
          }

          protected override bool OnBackButtonPressed() {
               // The dialog is awaited inside a queued action because the override must return its
               // bool synchronously.
               Device.BeginInvokeOnMainThread(async () => {
                    var answer = await DisplayAlert("UYARI.", "Fiş sayfasından ayrılıyorsunuz.Devam ?", "Ayrıl", "Vazgeç");

                    if (answer) {
                         await Navigation.PopAsync();
                    }
               });
               // Returning true cancels the default back navigation, and the page is popped only
               // if the user picks "Ayrıl".
               return true;
          }
     }
}
