/*
 * Describes the event that makes a draw trigger a method: either a spy number appearing at chosen
 * positions on a wheel, or the draw's index within its month. The three values stay strings, Val1
 * the number or index, Val2 the wheel key, Val3 five ';'-separated flags, and
 * Metodo.EEstrazioneAttivatrice parses them each time it tests a draw.
 */
using System;
using System.Xml;
using LottoLibraryDL;

namespace Metodi_Support
{
    public enum TipoEventoAttivatore { SortitaSpia, IndiceMensile }
    public class EventoAttivatore
    {
        private TipoEventoAttivatore _tipo = TipoEventoAttivatore.SortitaSpia;
        private string _val1 = "1";
        private string _val2 = "1";
        private string _val3 = "1;2;3;4;5";
        public TipoEventoAttivatore Tipo { get => _tipo; set => _tipo = value; }
        public string Val1 { get => _val1; set => _val1 = value; }
        public string Val2 { get => _val2; set => _val2 = value; }
        public string Val3 { get => _val3; set => _val3 = value; }

        /// <summary>
        /// Reachable only inside the class; sets the same defaults as the field initializers.
        /// </summary>
        private EventoAttivatore()
        {
            _tipo = TipoEventoAttivatore.SortitaSpia;
            _val1 = "1";
            _val2 = "1";
            _val3 = "1;2;3;4;5";
        }
        public EventoAttivatore(EventoAttivatore rifEvento)
        {
            _tipo = rifEvento.Tipo;
            _val1 = rifEvento.Val1;
            _val2 = rifEvento.Val2;
            _val3 = rifEvento.Val3;
        }
        public EventoAttivatore(XmlNode nodoEvento)
        {
            // Every attribute must be present; TipoEvento is an integer cast to the enum.
            _tipo = (TipoEventoAttivatore)Enum.ToObject(typeof(TipoEventoAttivatore), Convert.ToInt32(nodoEvento.Attributes["TipoEvento"].Value));
            _val1 = nodoEvento.Attributes["Val1"].Value;
            _val2 = nodoEvento.Attributes["Val2"].Value;
            _val3 = nodoEvento.Attributes["Val3"].Value;
        }
        public string XMLView
        {
            get
            {
                string retVal = "<Evento TipoEvento='" + (int)_tipo + "' Val1='" + _val1 + "' Val2='" + _val2 + "' Val3='" + _val3 + "'>";
                retVal = retVal + "</Evento>" + Environment.NewLine;
                return retVal;
            }
        }

        public override string ToString()
        {
            string retVal = "";
            switch (_tipo)
            {
                case TipoEventoAttivatore.IndiceMensile:
                    retVal = "Indice mensile " + _val1.ToString();
                    break;
                case TipoEventoAttivatore.SortitaSpia:
                    string uscite = "";
                    // Val3 must hold at least five entries and only entries equal to "1" count, so
                    // "1;0;1;0;0" lists "1;3;" and the default "1;2;3;4;5" lists only position 1.
                    string[] posizioni = _val3.Split(';');
                    for (int i = 0; i < 5; i++)
                        if (posizioni[i].Equals("1")) uscite = uscite + (i + 1).ToString() + ";";
                    // Val2 is parsed as a short and looked up in Consts.DictRuote for the wheel's
                    // name.
                    retVal = "Uscita della spia " + _val1.ToString() + " sulla ruota di " + Consts.DictRuote[Convert.ToInt16(_val2)].Descrizione + " nelle posizioni " + uscite;
                    break;
            }
            return retVal;
        }
    }
}
