/*
 * Holds how a method is played: the list of wheel numbers and the count of draws to follow. It
 * round-trips through an XML element whose RuoteGioco attribute joins the wheels with ';'.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LottoLibraryDL;

namespace Metodi_Support
{
    public class Giocata
    {
        private int _numeroColpi = 9;
        private List<int> _ruoteGioco = new List<int>();

        public int NumeroColpi { get => _numeroColpi; set => _numeroColpi = value; }
        public List<int> RuoteGioco { get => _ruoteGioco; set => _ruoteGioco = value; }

        /// <summary>
        /// Starts with 9 draws and the single wheel 0.
        /// </summary>
        public Giocata()
        {
            _numeroColpi = 9;
            _ruoteGioco.Add(0);
        }
        public Giocata(XmlNode nodoGiocata)
        {
            _numeroColpi = Convert.ToInt32(nodoGiocata.Attributes["NumColpi"].Value);
            // Each ';'-separated entry must parse as an integer, otherwise Convert throws.
            string[] ruote = nodoGiocata.Attributes["RuoteGioco"].Value.Split(';');
            _ruoteGioco.Clear();
            foreach (string r in ruote)
            {
                _ruoteGioco.Add(Convert.ToInt32(r));
            }
        }
        public Giocata(Giocata giocRif)
        {
            _numeroColpi = giocRif.NumeroColpi;
            // A new list, so changing wheels on the copy leaves the source untouched.
            _ruoteGioco = new List<int>();
            foreach (int i in giocRif.RuoteGioco)
                _ruoteGioco.Add(i);
        }
        public string XMLView
        {
            get {
                string ruote = "";
                foreach (int rif in _ruoteGioco)
                    ruote = ruote + rif.ToString() + ";";
                // Drops the trailing ';', so wheels 1 and 3 give "1;3".
                ruote = ruote.Substring(0,ruote.Length-1);
                string retVal = "<Giocata NumColpi='" + _numeroColpi.ToString() + "' RuoteGioco='" + ruote + "'>";
                retVal = retVal + "</Giocata>" + Environment.NewLine;
                return retVal; }
        }
        public override string ToString()
        {
            string retVal = "Sulle ruote di ";
            foreach (int rif in _ruoteGioco)
                retVal = retVal + Consts.DictRuote[rif].Descrizione + " ";
            retVal = retVal + "per " + _numeroColpi.ToString() + " colpi.";

            return retVal;
        }
    }
}
