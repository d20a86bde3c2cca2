/*
 * Turns a numeric section code into the list of property names that a print design can refer to.
 * It does this by reflecting over a new instance of the matching data class. FisFieldList maps
 * 100–103 to ePrintFicheHeader, ePrintFicheLines, ePrintFicheVatTotals and
 * ePrintFicheGeneralDiscount, and maps 200–201 to eCollectionHeader and eCollectionLine. These
 * codes are the same as the section codes in eProcessType.ProcessList. Because the names come from
 * reflection, adding or renaming a public property on one of those classes changes the names
 * offered here.
 */
using System.Collections.Generic;
using System.Linq;
using GalnoLor.EntityMain.Printer.Objects;
using GalnoLor.EntityMain.Report.Collection;

namespace GalnoLor.EntityMain.Printer.Objects.Bluetooth
{
	public class eFields
	{
		/// <summary>
		/// FisFieldList fills only FieldName. FieldDetail stays null in every entry it returns.
		/// </summary>
		public string FieldName { get; set; }
		public string FieldDetail { get; set; }

		/// <summary>
		/// Tip selects the class whose public property names are returned, in the order
		/// GetProperties yields them. For example, Tip 102 gives four entries: Aciklama, Matrah,
		/// Tutar and KdvOran.
		/// </summary>
		public static List<eFields> FisFieldList(int Tip)
		{
			var _return = new List<eFields>();
			switch (Tip)
			{
				case 100:
					var _ePrintFicheHeader = new ePrintFicheHeader();
					// The instance is used only for its runtime type, and its values are never
					// read. Constructing it still runs the constructor; for ePrintFicheLines this
					// includes reading the current date.
					var _ePrintFicheHeaderList = new List<string>(_ePrintFicheHeader.GetType().GetProperties().Select(x => x.Name));
					foreach (var item in _ePrintFicheHeaderList)
					{
						eFields _ePrintFicheHeaders = new eFields();
						_ePrintFicheHeaders.FieldName = item;
						_return.Add(_ePrintFicheHeaders);
					}
					break;
				case 101:
					var _ePrintFicheLines = new ePrintFicheLines();
					var _ePrintFicheLinesList = new List<string>(_ePrintFicheLines.GetType().GetProperties().Select(x => x.Name));
					foreach (var item in _ePrintFicheLinesList)
					{
						eFields _ePrintFicheLine = new eFields();
						_ePrintFicheLine.FieldName = item;
						_return.Add(_ePrintFicheLine);
					}
					break;
				case 102:
					var _ePrintFicheVatTotals = new ePrintFicheVatTotals();
					var _ePrintFicheVatTotalsList = new List<string>(_ePrintFicheVatTotals.GetType().GetProperties().Select(x => x.Name));
					foreach (var item in _ePrintFicheVatTotalsList)
					{
						eFields _ePrintFicheVatTotals_ = new eFields();
						_ePrintFicheVatTotals_.FieldName = item;
						_return.Add(_ePrintFicheVatTotals_);
					}
					break;
				case 103:
					var _ePrintFicheGeneralDiscount = new ePrintFicheGeneralDiscount();
					var _ePrintFicheGeneralDiscountList = new List<string>(_ePrintFicheGeneralDiscount.GetType().GetProperties().Select(x => x.Name));
					foreach (var item in _ePrintFicheGeneralDiscountList)
					{
						eFields _ePrintFicheGeneralDiscount_ = new eFields();
						_ePrintFicheGeneralDiscount_.FieldName = item;
						_return.Add(_ePrintFicheGeneralDiscount_);
					}
					break;
				case 200:
					var _eCollectionHeader = new eCollectionHeader();
					var _eCollectionHeaderList = new List<string>(_eCollectionHeader.GetType().GetProperties().Select(x => x.Name));
					foreach (var item in _eCollectionHeaderList)
					{
						eFields _eCollectionHeaders = new eFields();
						_eCollectionHeaders.FieldName = item;
						_return.Add(_eCollectionHeaders);
					}
					break;
				case 201:
					var _eCollectionLine = new eCollectionLine();
					var _eCollectionLineList = new List<string>(_eCollectionLine.GetType().GetProperties().Select(x => x.Name));
					foreach (var item in _eCollectionLineList)
					{
						eFields _ePrintFicheLine = new eFields();
						_ePrintFicheLine.FieldName = item;
						_return.Add(_ePrintFicheLine);
					}
					break;
				// An unknown code returns an empty list, never null, so callers can enumerate the
				// result directly.
				default:
					break;
			}
			return _return;
		}


	}
}
