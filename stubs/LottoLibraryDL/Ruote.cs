// Replacement for the draws library LottoLibraryDL: the eleven wheels and the arithmetic of the
// numbers 1 to 90.
using System;
using System.Collections.Generic;

namespace LottoLibraryDL
{
    public class Ruota
    {
        private int _indice;
        private string _descrizione;
        private string _descrizioneCorta;

        public int Indice { get => _indice; set => _indice = value; }
        public string Descrizione { get => _descrizione; set => _descrizione = value; }
        public string DescrizioneCorta { get => _descrizioneCorta; set => _descrizioneCorta = value; }

        public Ruota(int indice) : this(indice, Consts.DictRuote[indice].Descrizione, Consts.DictRuote[indice].DescrizioneCorta)
        {
        }
        internal Ruota(int indice, string descrizione, string descrizioneCorta)
        {
            _indice = indice;
            _descrizione = descrizione;
            _descrizioneCorta = descrizioneCorta;
        }
    }

    public static class Consts
    {
        public static readonly Dictionary<int, Ruota> DictRuote = new Dictionary<int, Ruota>
        {
            { 0, new Ruota(0, "Bari", "BA") },
            { 1, new Ruota(1, "Cagliari", "CA") },
            { 2, new Ruota(2, "Firenze", "FI") },
            { 3, new Ruota(3, "Genova", "GE") },
            { 4, new Ruota(4, "Milano", "MI") },
            { 5, new Ruota(5, "Napoli", "NA") },
            { 6, new Ruota(6, "Palermo", "PA") },
            { 7, new Ruota(7, "Roma", "RM") },
            { 8, new Ruota(8, "Torino", "TO") },
            { 9, new Ruota(9, "Venezia", "VE") },
            { 10, new Ruota(10, "Nazionale", "RN") }
        };
    }

    public static class utility
    {
        /// <summary>
        /// The sum brought into 1..90 by taking 90 away while it is over 90.
        /// </summary>
        public static int SommaNovanta(int a, int b)
        {
            int retVal = a + b;
            while (retVal > 90)
                retVal -= 90;
            return retVal;
        }
        /// <summary>
        /// The shorter way round the circle of the 90 numbers.
        /// </summary>
        public static int GetDistanzaCiclometrica(int a, int b)
        {
            int retVal = Math.Abs(a - b);
            return retVal > 45 ? 90 - retVal : retVal;
        }
    }
}
