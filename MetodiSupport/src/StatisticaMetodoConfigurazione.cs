/*
 * Settings Metodo.Run reads: an inclusive draw index range, and UltimiCasi, where 0 or less keeps
 * every activation and a positive count keeps only that many most recent.
 */
namespace Metodi_Support
{
    public class StatisticaMetodoConfigurazione
    {
        private int _idxStart;
        private int _idxEnd;

        public int IdxStart { get => _idxStart; set => _idxStart = value; }
        public int IdxEnd { get => _idxEnd; set => _idxEnd = value; }

        private int _ultimiCasi = 0;
        public int UltimiCasi { get => _ultimiCasi; set => _ultimiCasi = value; }
    }
}
