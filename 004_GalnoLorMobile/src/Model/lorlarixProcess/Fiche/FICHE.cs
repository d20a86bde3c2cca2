/*
 * Pairs one eTempFiche header with its list of eTempItemLine lines; both properties stay null
 * until they are assigned.
 */
using GalnoLor.Mobile.Model.lorlarixProcess.ItemLine;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.lorlarixProcess.Fiche
{
    public class FICHE
    {
        public eTempFiche FicheHeader { get; set; }
        public List<eTempItemLine> FicheLines { get; set; }
    }   
}
