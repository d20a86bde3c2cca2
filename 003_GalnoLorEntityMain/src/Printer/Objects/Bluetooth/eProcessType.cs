/*
 * Supplies the fixed catalogue of process codes that a Bluetooth design line can carry, each
 * paired with a Turkish display label. ProcessList builds a new list on every call, so a caller
 * that edits the returned list does not affect later calls. Codes 12–21 form pairs labelled "Döngü
 * Başı" and "Döngü Sonu", with each even code opening and the next odd code closing. Codes 100–103
 * and 200–201 match the section codes that eFields.FisFieldList accepts.
 */
using System.Collections.Generic;

namespace GalnoLor.EntityMain.Printer.Objects.Bluetooth
{
	public class eProcessType
	{
		public int ProcessNumber { get; set; }
		public string ProcessDetail { get; set; }

		/// <summary>
		/// Entries are in ascending code order, but the codes are not contiguous. Numbers 8–11 and
		/// 22–99 have no entry, so callers should look codes up by value, not by index.
		/// </summary>
		public static List<eProcessType> ProcessList()
		{
			var _return = new List<eProcessType>(){
			new eProcessType(){ProcessNumber=3, ProcessDetail="Metin Yazdırma" },
			new eProcessType(){ProcessNumber=4, ProcessDetail="Satır İlerleme" },
			new eProcessType(){ProcessNumber=5, ProcessDetail="nn No'lu Satıra İlerleme" },
			new eProcessType(){ProcessNumber=6, ProcessDetail="Kolon / Karekter İlerleme" },
			new eProcessType(){ProcessNumber=7, ProcessDetail="Fatura Genel Toplamı-Yazı ile" },
			new eProcessType(){ProcessNumber=12, ProcessDetail="Stok Kalem Döngü Başı" },
			new eProcessType(){ProcessNumber=13, ProcessDetail="Stok Kalem Döngü Sonu" },
			new eProcessType(){ProcessNumber=14, ProcessDetail="Nakli Yekün1 Döngü Başı" },
			new eProcessType(){ProcessNumber=15, ProcessDetail="Nakli Yekün1 Döngü Sonu" },
			new eProcessType(){ProcessNumber=16, ProcessDetail="Nakli Yekün2 Döngü Başı" },
			new eProcessType(){ProcessNumber=17, ProcessDetail="Nakli Yekün2 Döngü Sonu" },
			new eProcessType(){ProcessNumber=18, ProcessDetail="Kdv Detay Döngü Başı" },
			new eProcessType(){ProcessNumber=19, ProcessDetail="Kdv Detay Döngü Sonu" },
			new eProcessType(){ProcessNumber=20, ProcessDetail="Genel İndirim Döngü Başı" },
			new eProcessType(){ProcessNumber=21, ProcessDetail="Genel İndirim Döngü Sonu" },
			new eProcessType(){ProcessNumber=100, ProcessDetail="Fiş Bilgisi" },
			new eProcessType(){ProcessNumber=101, ProcessDetail="Hareket Bilgisi" },
			new eProcessType(){ProcessNumber=102, ProcessDetail="Kdv Detay Bilgisi" },
			new eProcessType(){ProcessNumber=103, ProcessDetail="Genel İndirim Bilgisi" },
			new eProcessType(){ProcessNumber=200, ProcessDetail="Tahsilat Fiş Bilgisi" },
			new eProcessType(){ProcessNumber=201, ProcessDetail="Tahsilat Hareket Bilgisi" },
			};
			return _return;
		}

	}
}
