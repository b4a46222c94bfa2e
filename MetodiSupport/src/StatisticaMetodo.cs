/*
 * Pairs the run settings with the results that Metodo.Run fills in.
 */
namespace Metodi_Support
{
    public class StatisticaMetodo
    {
        private StatisticaMetodoConfigurazione _configurazione = new StatisticaMetodoConfigurazione();
        private StatisticaMetodoRisultati _risultati = new StatisticaMetodoRisultati();

        public StatisticaMetodoConfigurazione Configurazione { get => _configurazione; set => _configurazione = value; }
        public StatisticaMetodoRisultati Risultati { get => _risultati; set => _risultati = value; }

        /// <summary>
        /// Clears results only; the configuration survives, so Run can repeat over the same range.
        /// </summary>
        public void Reset()
        {
            _risultati.EstrazioniAttivate.Clear();
            _risultati.Dati.Clear();
        }
    }
}
