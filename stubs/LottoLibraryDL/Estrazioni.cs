// Replacement for the draws library LottoLibraryDL: a small working version that reads the draws
// archive written as one line per wheel per draw, oldest first: "2026/11/03 BA 12 45 3 88 61".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace LottoLibraryDL
{
    public class Numeri
    {
        private List<int> _elementi = new List<int>();

        public List<int> Elementi { get => _elementi; set => _elementi = value; }

        public bool Contains(int numero)
        {
            return _elementi.Contains(numero);
        }
        public override string ToString()
        {
            return string.Join(" ", _elementi);
        }
    }

    public class EstrazioneRuota
    {
        /// <summary>
        /// The five numbers in drawn order.
        /// </summary>
        private Numeri _numeri = new Numeri();

        public Numeri Numeri { get => _numeri; set => _numeri = value; }
    }

    public class EstrazioneData
    {
        private int _idx;
        private DateTime _data;
        private int _indiceNelMese;
        private bool _ultimaDelMese;
        private Dictionary<int, EstrazioneRuota> _ruote = new Dictionary<int, EstrazioneRuota>();

        public int Idx { get => _idx; set => _idx = value; }
        public DateTime Data { get => _data; set => _data = value; }
        public int IndiceNelMese { get => _indiceNelMese; set => _indiceNelMese = value; }
        public bool UltimaDelMese { get => _ultimaDelMese; set => _ultimaDelMese = value; }
        internal Dictionary<int, EstrazioneRuota> Ruote { get => _ruote; set => _ruote = value; }

        /// <summary>
        /// Null when the wheel is absent from this draw.
        /// </summary>
        public EstrazioneRuota GetEstrazione(int ruota)
        {
            EstrazioneRuota retVal;
            _ruote.TryGetValue(ruota, out retVal);
            return retVal;
        }
    }

    public class ArchivioEstrazioni
    {
        private List<EstrazioneData> _estrazioni = new List<EstrazioneData>();

        public int NumeroEstrazioni { get => _estrazioni.Count; }

        /// <summary>
        /// Lines with the same date are one draw; Idx runs from 1, the oldest. With vuotoSeMancante
        /// a missing file gives an empty archive.
        /// </summary>
        public ArchivioEstrazioni(string fileName, bool vuotoSeMancante)
        {
            if (vuotoSeMancante && !File.Exists(fileName))
                return;
            EstrazioneData corrente = null;
            foreach (string riga in File.ReadAllLines(fileName))
            {
                string[] campi = riga.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (campi.Length == 0)
                    continue;
                DateTime data = DateTime.ParseExact(campi[0], "yyyy/MM/dd", CultureInfo.InvariantCulture);
                if (corrente == null || corrente.Data != data)
                {
                    bool stessoMese = corrente != null && corrente.Data.Year == data.Year && corrente.Data.Month == data.Month;
                    if (corrente != null)
                        corrente.UltimaDelMese = !stessoMese;
                    corrente = new EstrazioneData { Idx = _estrazioni.Count + 1, Data = data, IndiceNelMese = stessoMese ? corrente.IndiceNelMese + 1 : 1 };
                    _estrazioni.Add(corrente);
                }
                EstrazioneRuota estrazioneRuota = new EstrazioneRuota();
                for (int i = 2; i < 7; i++)
                    estrazioneRuota.Numeri.Elementi.Add(Convert.ToInt32(campi[i]));
                corrente.Ruote[Consts.DictRuote.First(r => r.Value.DescrizioneCorta == campi[1]).Key] = estrazioneRuota;
            }
        }
        public EstrazioneData GetEstrazioneDiIndice(int idx)
        {
            return _estrazioni[idx - 1];
        }
    }
}
