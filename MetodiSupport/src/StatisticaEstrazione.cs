/*
 * Collects what Metodo.Run finds for one activated draw: per criterion the operands' drawn numbers
 * and the computed number, the union of computed numbers as the prediction, and Engine20's
 * evaluation of that prediction.
 */
using System.Collections.Generic;
using LottoLibraryDL;

namespace Metodi_Support
{
    public class StatisticaEstrazione
    {
        /// <summary>
        /// Keyed by Criterio reference, one entry per criterion of the method.
        /// </summary>
        private Dictionary<Criterio, Numeri> _numeriSortiti = new Dictionary<Criterio, Numeri>();
        private Dictionary<Criterio, Numeri> _numeriCalcolati = new Dictionary<Criterio, Numeri>();
        private Numeri _numeriPronostico = new Numeri();
        private Engine20.EsitoValutazionePrevisione _esitiPronostico = new Engine20.EsitoValutazionePrevisione();

        public Dictionary<Criterio, Numeri> NumeriSortiti { get => _numeriSortiti; set => _numeriSortiti = value; }
        public Dictionary<Criterio, Numeri> NumeriCalcolati { get => _numeriCalcolati; set => _numeriCalcolati = value; }
        public Numeri NumeriPronostico { get => _numeriPronostico; set => _numeriPronostico = value; }
        public Engine20.EsitoValutazionePrevisione EsitiPronostico { get => _esitiPronostico; set => _esitiPronostico = value; }

        /// <summary>
        /// Recreates the same empty containers the field initializers set.
        /// </summary>
        public StatisticaEstrazione()
        {
            _numeriCalcolati = new Dictionary<Criterio, Numeri>();
            _numeriSortiti = new Dictionary<Criterio, Numeri>();
            _numeriPronostico = new Numeri();
            _esitiPronostico = new Engine20.EsitoValutazionePrevisione();
        }
    }
}
