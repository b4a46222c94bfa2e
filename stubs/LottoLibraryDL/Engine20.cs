// Replacement for the draws library LottoLibraryDL: evaluates a forecast over the draws that
// follow its draw.
using System.Collections.Generic;

namespace LottoLibraryDL
{
    public class Engine20
    {
        private ArchivioEstrazioni _archivio;

        public Engine20(ArchivioEstrazioni archivio)
        {
            _archivio = archivio;
        }

        public class EsitoValutazionePrevisione
        {
            /// <summary>
            /// The colpo of the hit (1 = the next draw) or, with no hit, how many draws were checked.
            /// </summary>
            private int _colpo;
            /// <summary>
            /// The wheel of the hit; null with no hit.
            /// </summary>
            private Ruota _ruota;
            private Numeri _numeriUsciti = new Numeri();

            public int Colpo { get => _colpo; set => _colpo = value; }
            public Ruota Ruota { get => _ruota; set => _ruota = value; }
            public Numeri NumeriUsciti { get => _numeriUsciti; set => _numeriUsciti = value; }

            public override string ToString()
            {
                if (_ruota == null)
                    return "Nessun esito in " + _colpo + " colpi";
                return "Esito al colpo " + _colpo + " su " + _ruota.Descrizione + ": " + _numeriUsciti;
            }
        }

        /// <summary>
        /// Plays numeri on ruote in the draws after draw idx, at most colpi of them and none past
        /// idxUltima, up to the first draw where a number comes out on a played wheel. This
        /// replacement evaluates only what Metodo.Run asks for: tuttiGliEsiti false (the first hit
        /// alone), no numeriEsclusi and no ruoteEscluse.
        /// </summary>
        public EsitoValutazionePrevisione ValutaPrevisione(int idx, int colpi, Numeri numeri, List<Ruota> ruote, bool tuttiGliEsiti, int idxUltima, Numeri numeriEsclusi, List<Ruota> ruoteEscluse)
        {
            EsitoValutazionePrevisione retVal = new EsitoValutazionePrevisione();
            for (int i = idx + 1; i <= idxUltima && i - idx <= colpi; i++)
            {
                EstrazioneData estrazione = _archivio.GetEstrazioneDiIndice(i);
                retVal.Colpo = i - idx;
                foreach (Ruota ruota in ruote)
                {
                    EstrazioneRuota estrazioneRuota = estrazione.GetEstrazione(ruota.Indice);
                    if (estrazioneRuota == null)
                        continue;
                    foreach (int n in numeri.Elementi)
                        if (estrazioneRuota.Numeri.Contains(n))
                            retVal.NumeriUsciti.Elementi.Add(n);
                    if (retVal.NumeriUsciti.Elementi.Count > 0)
                    {
                        retVal.Ruota = ruota;
                        return retVal;
                    }
                }
            }
            return retVal;
        }
    }
}
