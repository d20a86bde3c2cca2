namespace GalnoLor.Mobile.Model
{
    /// <summary>
    /// STATUS of a local fiche: 0 open, 1 put on hold, 2 saved and waiting to be sent (or its
    /// sending failed), 3 sent.
    /// </summary>
    public enum eFicheStatus
    {
        Aktif = 0,
        AktifOnBeklemede = 1,
        TransferEdilemedi = 2,
        Tamamlandı = 3
    }
    /// <summary>
    /// ORDER_STATUS of an order or offer: 0 until it is approved.
    /// </summary>
    public enum eOrderFicheStatus
    {
        ONAYBEKLEYEN = 0
    }
}
