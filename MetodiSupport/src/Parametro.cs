/*
 * Represents one operand of a criterion: either a fixed number or the number drawn at a chosen
 * position on a chosen wheel, optionally complemented to 90. It is saved as a single XML element
 * whose attributes XMLView writes and the XmlNode constructor reads back by name, and Clone gives
 * Criterio an independent copy to edit. CalcolaValore evaluates it against one draw, giving
 * Criterio both the transformed value and the raw drawn number, while ToString and
 * ShortDescription render it as text.
 */
using System;
using System.Xml;
using LottoLibraryDL;

namespace Metodi_Support
{
    /// <summary>
    /// The integer values are stored in XML; Fisso is a constant and RuotaPosizione reads a drawn
    /// number.
    /// </summary>
    public enum TipoParametro { Fisso, RuotaPosizione }

    public class Parametro
    {
        private TipoParametro _tipo = TipoParametro.RuotaPosizione;
        /// <summary>
        /// This index is 0-based and ranges over the five numbers of a wheel draw; labels show it
        /// plus one.
        /// </summary>
        private int _posizioneRuota = 1;
        /// <summary>
        /// Used both as the key into Consts.DictRuote for labels and as the argument to
        /// GetEstrazione when evaluating, so it must be valid for both.
        /// </summary>
        private int _indiceRuota = 1;
        /// <summary>
        /// Invariante passes the drawn number through unchanged.
        /// </summary>
        private ClassLibrary1.TipiOperatoreUnario _operatoreUnario = ClassLibrary1.TipiOperatoreUnario.Invariante;
        /// <summary>
        /// Read only when Tipo is Fisso, but XMLView always writes it.
        /// </summary>
        private int _fisso = 0;

        public TipoParametro Tipo { get => _tipo; set => _tipo = value; }
        public int PosizioneRuota { get => _posizioneRuota; set => _posizioneRuota = value; }
        public int IndiceRuota { get => _indiceRuota; set => _indiceRuota = value; }
        public ClassLibrary1.TipiOperatoreUnario OperatoreUnario { get => _operatoreUnario; set => _operatoreUnario = value; }
        public int Fisso { get => _fisso; set => _fisso = value; }

        /// <summary>
        /// Defaults to a fixed value of 1 alongside wheel 1, position 1 and the RuotaPosizione
        /// type.
        /// </summary>
        public Parametro()
        {
            _fisso = 1;
        }
        public Parametro(XmlNode paramNode)
        {

            // Attributes are looked up by name, so their order in the element does not matter; a
            // missing attribute makes the lookup return null and throw, and a non-numeric value
            // makes Convert.ToInt32 throw.
            _tipo = (TipoParametro)Enum.ToObject(typeof(TipoParametro), Convert.ToInt32(paramNode.Attributes["Tipo"].Value));
            _fisso = Convert.ToInt32(paramNode.Attributes["Fisso"].Value);
            _posizioneRuota = Convert.ToInt32(paramNode.Attributes["IdxPos"].Value);
            _indiceRuota = Convert.ToInt32(paramNode.Attributes["IdxRuota"].Value);
            OperatoreUnario = (ClassLibrary1.TipiOperatoreUnario)Enum.ToObject(typeof(ClassLibrary1.TipiOperatoreUnario), Convert.ToInt32(paramNode.Attributes["TipoOperatore"].Value));
        }
        public override string ToString()
        {
            string retVal = "";
            switch (_tipo)
            {
                case TipoParametro.RuotaPosizione:
                    // The stored 0-based position is shown one higher, so a position of 0 reads as
                    // "pos. 1".
                    retVal = _operatoreUnario.ToString() + " (dell'estratto in pos. " + (_posizioneRuota + 1).ToString() + " sulla ruota di " + Consts.DictRuote[_indiceRuota].Descrizione + ")";
                    break;
                case TipoParametro.Fisso:
                    retVal = _fisso.ToString();
                    break;
            }
            return retVal;
        }
        public string XMLView
        {
            get
            {
                // The attribute names here must match those the XmlNode constructor reads; all
                // values are integers, so no escaping is applied.
                string retVal = "<Parametro Tipo='" + (int)_tipo + "' TipoOperatore='" + (int)_operatoreUnario + "' IdxPos='" + _posizioneRuota + "' IdxRuota='" + _indiceRuota + "' Fisso='" + _fisso.ToString() + "'";
                retVal = retVal + "/>" + Environment.NewLine;
                return retVal;
            }
        }
        /// <summary>
        /// Copies every field; when adding a new field, it has to be copied here too.
        /// </summary>
        public Parametro Clone()
        {
            Parametro retVal = new Parametro();
            retVal.PosizioneRuota = _posizioneRuota;
            retVal.IndiceRuota = _indiceRuota;
            retVal.OperatoreUnario = _operatoreUnario;
            retVal.Tipo = _tipo;
            retVal.Fisso = _fisso;
            return retVal;
        }
        public string ShortDescription
        {
            get
            {
                string retVal = "";
                // The unary operator prefix comes first and the closing bracket is added at the
                // end, so a fixed 7 with Invariante renders as "Inv (7)".
                switch (_operatoreUnario)
                {
                    case ClassLibrary1.TipiOperatoreUnario.Complemento90:
                        retVal = retVal + "C90 (";
                        break;
                    case ClassLibrary1.TipiOperatoreUnario.Invariante:
                        retVal = retVal + "Inv (";
                        break;
                }
                switch (_tipo)
                {
                    case TipoParametro.Fisso:
                        retVal = retVal + _fisso.ToString();
                        break;
                    case TipoParametro.RuotaPosizione:
                        retVal = retVal + (_posizioneRuota + 1).ToString() + "° ";
                        retVal = retVal + Consts.DictRuote[_indiceRuota].DescrizioneCorta;
                        break;
                }
                retVal = retVal + ")";
                return retVal;
            }
        }
        /// <summary>
        /// Returns one value, or nothing when the wheel is absent from the draw; sortiti holds the
        /// raw drawn number before the operator.
        /// </summary>
        public Numeri CalcolaValore(EstrazioneData estrazione, out Numeri sortiti)
        {
            Numeri retVal = new Numeri();
            sortiti = new Numeri();
            // Stays 0 if the operator matches neither case below, and that 0 is what gets
            // returned.
            int n = 0;
            switch (_tipo)
            {
                // A fixed value ignores the unary operator, so the raw and computed lists both
                // hold the same number.
                case TipoParametro.Fisso:
                    retVal.Elementi.Add(_fisso);
                    sortiti.Elementi.Add(_fisso);
                    break;
                case TipoParametro.RuotaPosizione:
                    // A null result means the wheel is not in this draw; both lists then stay
                    // empty, which Criterio checks before applying its operator.
                    EstrazioneRuota estrazioneRuota = estrazione.GetEstrazione(_indiceRuota);
                    if (estrazioneRuota != null)
                    {
                        // The position must be between 0 and 4, otherwise this throws.
                        int v = estrazioneRuota.Numeri.Elementi[_posizioneRuota];
                        sortiti.Elementi.Add(v);
                        switch (_operatoreUnario)
                        {
                            case ClassLibrary1.TipiOperatoreUnario.Invariante:
                                n = v;
                                break;
                            case ClassLibrary1.TipiOperatoreUnario.Complemento90:
                                // A drawn 30 gives 60; a drawn 1 gives 89.
                                n = 90 - v;
                                // Keeps the result within 1–90: a drawn 90 becomes 90 rather than
                                // 0.
                                if (n == 0) n = 90;
                                break;
                        }
                        retVal.Elementi.Add(n);
                    }
                    break;
            }
            return retVal;
        }
    }
}
