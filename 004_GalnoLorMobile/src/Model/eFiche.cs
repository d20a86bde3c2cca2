namespace GalnoLor.Mobile.Model
{
    public class eFiche
    {
        /// <summary>
        /// STATUS of a local stock fiche: 0 open, 2 saved, 3 sent.
        /// </summary>
        public enum Fiche_Status_Processing
        {
            New = 0,
            Completed = 2,
            Transferred = 3
        }
    }
}
