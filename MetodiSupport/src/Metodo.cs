/*
 * Models one betting method: criteria that derive numbers from a draw, activating events that pick
 * which draws count, and plays that say where and for how long the numbers are tested. Run scans
 * the configured range of the archive, keeps the activating draws, computes each criterion's
 * numbers for them and has Engine20 evaluate the merged prediction, storing everything in
 * Statistica. XMLView and the XmlNode constructor share the child order criteria, events, plays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LottoLibraryDL;

namespace Metodi_Support
{
    public enum TipoMetodo { Utente, Libreria }
    public class Metodo
    {
        private TipoMetodo _tipo = TipoMetodo.Utente;
        private string _nome = "";
        private string _commento = "";
        private ArchivioEstrazioni _archivio;
        private List<Criterio> _criteri = new List<Criterio>();
        private List<EventoAttivatore> _eventiAttivatori = new List<EventoAttivatore>();
        private List<Giocata> _giocate = new List<Giocata>();

        /// <summary>
        /// Holds the configuration Run reads and the results it writes; the copy constructor leaves
        /// it alone, so a copy starts with fresh statistics.
        /// </summary>
        private StatisticaMetodo _statistica = new StatisticaMetodo();

        public string Nome { get => _nome; set => _nome = value; }
        public ArchivioEstrazioni Archivio { get => _archivio; set => _archivio = value; }
        public List<Criterio> Criteri { get => _criteri; set => _criteri = value; }
        public List<EventoAttivatore> EventiAttivatori { get => _eventiAttivatori; set => _eventiAttivatori = value; }
        public List<Giocata> Giocate { get => _giocate; set => _giocate = value; }
        public StatisticaMetodo Statistica { get => _statistica; set => _statistica = value; }
        public TipoMetodo Tipo { get => _tipo; set => _tipo = value; }
        public string Commento { get => _commento; set => _commento = value; }

        public Metodo(ArchivioEstrazioni archivio)
        {
            _archivio = archivio;
            _nome = "Nuovo metodo";
            _tipo = TipoMetodo.Utente;
            _criteri = new List<Criterio>();
            _giocate = new List<Giocata>();
            _eventiAttivatori = new List<EventoAttivatore>();
            _commento = "Nuovo metodo";
        }
        /// <summary>
        /// Criteria, plays and events are rebuilt through their copy constructors, while the
        /// archive reference is shared.
        /// </summary>
        public Metodo(Metodo rifMetodo)
        {
            _archivio = rifMetodo.Archivio;
            _nome = rifMetodo.Nome;
            _tipo = rifMetodo.Tipo;
            _commento = rifMetodo.Commento;
            foreach (Criterio cRif in rifMetodo.Criteri)
            {
                Criterio cNew = new Criterio(cRif);
                _criteri.Add(cNew);
            }
            foreach (Giocata gRif in rifMetodo.Giocate)
            {
                Giocata gNew = new Giocata(gRif);
                _giocate.Add(gNew);
            }
            foreach (EventoAttivatore eRif in rifMetodo.EventiAttivatori)
            {
                EventoAttivatore eNew = new EventoAttivatore(eRif);
                _eventiAttivatori.Add(eNew);
            }
        }
        /// <summary>
        /// ChildNodes 0, 1 and 2 must be Criteri, Eventi and Giocate in that order; Tipo is not
        /// read here, MetodiEngine.Carica sets it after construction.
        /// </summary>
        public Metodo(XmlNode nodoMetodo, ArchivioEstrazioni archivio)
        {
            _archivio = archivio;
            _nome = nodoMetodo.Attributes["Nome"].Value;
            _commento = nodoMetodo.Attributes["Commento"].Value;
            foreach (XmlNode node in nodoMetodo.ChildNodes[0].ChildNodes)
            {
                Criterio crit = new Criterio(node);
                _criteri.Add(crit);
            }
            foreach (XmlNode node in nodoMetodo.ChildNodes[1].ChildNodes)
            {
                EventoAttivatore evn = new EventoAttivatore(node);
                _eventiAttivatori.Add(evn);
            }
            foreach (XmlNode node in nodoMetodo.ChildNodes[2].ChildNodes)
            {
                Giocata giocata = new Giocata(node);
                _giocate.Add(giocata);
            }
        }
        public string XMLView
        {
            get
            {
                string retVal = "";
                // Name and comment go through SecurityElement.Escape so quotes, apostrophes, angle
                // brackets and ampersands cannot break the attributes.
                retVal = retVal + "<Metodo Nome='" + System.Security.SecurityElement.Escape(_nome) + "' Commento='" + System.Security.SecurityElement.Escape(_commento) + "'>" + Environment.NewLine;
                retVal = retVal + "<Criteri>" + Environment.NewLine;
                foreach (Criterio c in _criteri)
                    retVal += c.XMLView;
                retVal = retVal + "</Criteri>" + Environment.NewLine;
                retVal = retVal + "<Eventi>" + Environment.NewLine;
                foreach (EventoAttivatore e in _eventiAttivatori)
                    retVal += e.XMLView;
                retVal = retVal + "</Eventi>" + Environment.NewLine;
                retVal = retVal + "<Giocate>" + Environment.NewLine;
                foreach (Giocata g in _giocate)
                    retVal += g.XMLView;
                retVal = retVal + "</Giocate>" + Environment.NewLine;
                
                retVal = retVal + "</Metodo>" + Environment.NewLine;
                return retVal;
            }
        }
        /// <summary>
        /// Only the first activating event is consulted; an empty event list throws
        /// ArgumentOutOfRangeException. Val1 and Val2 are parsed as shorts on each call.
        /// </summary>
        public bool EEstrazioneAttivatrice(EstrazioneData estrazione)
        {
            bool retVal = false;
            EventoAttivatore e = _eventiAttivatori[0];
            switch (e.Tipo)
            {
                case TipoEventoAttivatore.IndiceMensile:
                    // Matches when the draw's position in its month equals Val1, or when Val1 is
                    // 15 and the draw is the month's last, so with 15 the last draw of a month
                    // triggers whatever its index.
                    if (estrazione.IndiceNelMese == Convert.ToInt16(e.Val1) || (estrazione.UltimaDelMese && Convert.ToInt16(e.Val1) == 15))
                        retVal = true;
                    break;
                case TipoEventoAttivatore.SortitaSpia:
                    // A draw without that wheel cannot trigger.
                    EstrazioneRuota est = estrazione.GetEstrazione(Convert.ToInt16(e.Val2));
                    if (est != null)
                    {
                        Numeri src = new Numeri();
                        string[] posizioni = e.Val3.Split(';');
                        // Collects the wheel's numbers at flagged positions: with Val3 "1;1;0;0;0"
                        // and a wheel reading 12 45 7 3 80, src holds 12 and 45, so spy 45
                        // triggers and spy 7 does not.
                        for (int i = 0; i < 5; i++)
                        {
                            if (posizioni[i].Equals("1"))
                                src.Elementi.Add(est.Numeri.Elementi[i]);
                        }
                        if (src.Contains(Convert.ToInt16(e.Val1)))
                            retVal = true;
                    }
                    break;
            }
            return retVal;
        }
    
        /// <summary>
        /// IdxStart and IdxEnd must be set before calling; results from an earlier run are cleared
        /// first. At least one play is needed, since only the first Giocata is evaluated.
        /// </summary>
        public void Run()
        {
            _statistica.Reset();
            // Both bounds are inclusive.
            for (int idx = _statistica.Configurazione.IdxStart; idx <= _statistica.Configurazione.IdxEnd; idx++)
            {
                EstrazioneData corr = _archivio.GetEstrazioneDiIndice(idx);
                if (EEstrazioneAttivatrice(corr))
                {
                    _statistica.Risultati.EstrazioniAttivate.Add(corr);                   
                }
            }
            // A positive UltimiCasi keeps only the most recent activations by dropping from the
            // front: 10 activations with UltimiCasi 3 lose the first 7.
            if (_statistica.Configurazione.UltimiCasi > 0)
                while (_statistica.Risultati.EstrazioniAttivate.Count > _statistica.Configurazione.UltimiCasi)
                    _statistica.Risultati.EstrazioniAttivate.RemoveAt(0);
            foreach (EstrazioneData estrazione in _statistica.Risultati.EstrazioniAttivate)
            {
                Numeri numSortiti = null;
                Numeri calculatedNumber = null;
                StatisticaEstrazione statis = new StatisticaEstrazione();
                // Dati uses the draw as key, so each activated draw gets one entry.
                _statistica.Risultati.Dati.Add(estrazione, statis);

                foreach (Criterio criterio in _criteri)
                {
                    calculatedNumber = criterio.CalcolaNumero(estrazione, out numSortiti);
                    // Both dictionaries are keyed by the Criterio instance itself; Criterio does
                    // not override equality, so identity is what matters.
                    statis.NumeriSortiti.Add(criterio, numSortiti);
                    statis.NumeriCalcolati.Add(criterio, calculatedNumber);
                    // Andiamo a calcolare tutti i numeri pronostici
                    foreach (int t in calculatedNumber.Elementi)
                        if (!statis.NumeriPronostico.Elementi.Contains(t))
                            statis.NumeriPronostico.Elementi.Add(t);
                }
                Engine20 engine = new Engine20(_archivio);
                List<Ruota> ruoteGiocate = new List<Ruota>();
                // Only the first play's wheels and draw count feed the evaluation.
                foreach (int r in _giocate[0].RuoteGioco)
                    ruoteGiocate.Add(new Ruota(r));
                // The end index is capped at the archive size: a draw at index 100 with 9 draws
                // and an archive of 105 gives 105 rather than 109.
                statis.EsitiPronostico =
                    engine.ValutaPrevisione(estrazione.Idx, _giocate[0].NumeroColpi,
                    statis.NumeriPronostico, ruoteGiocate, false, Math.Min(estrazione.Idx + _giocate[0].NumeroColpi, _archivio.NumeroEstrazioni),
                    null, null);
            }
        }
    }
}
