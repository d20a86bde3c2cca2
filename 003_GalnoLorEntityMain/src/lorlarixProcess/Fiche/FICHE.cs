/*
 * Pairs one eTempFiche header with its list of eTempItemLine lines; both properties stay null
 * until assigned.
 */
using GalnoLor.EntityMain.lorlarixProcess.ItemLine;
using System.Collections.Generic;
namespace GalnoLor.EntityMain.lorlarixProcess.Fiche
{
    public class FICHE
    {
        public eTempFiche FicheHeader { get; set; }
        public List<eTempItemLine> FicheLines { get; set; }
    }
}
