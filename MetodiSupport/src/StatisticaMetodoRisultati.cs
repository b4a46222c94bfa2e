/*
 * Holds Run's output: activated draws in ascending index order, trimmed by UltimiCasi, and per
 * draw its StatisticaEstrazione, both emptied by StatisticaMetodo.Reset.
 */
using System.Collections.Generic;
using LottoLibraryDL;

namespace Metodi_Support
{
    public class StatisticaMetodoRisultati
    {
        private List<EstrazioneData> _estrazioniAttivate = new List<EstrazioneData>();
        private Dictionary<EstrazioneData, StatisticaEstrazione> _dati = new Dictionary<EstrazioneData, StatisticaEstrazione>();

        public List<EstrazioneData> EstrazioniAttivate { get => _estrazioniAttivate; set => _estrazioniAttivate = value; }
        public Dictionary<EstrazioneData, StatisticaEstrazione> Dati { get => _dati; set => _dati = value; }
    }
}
