/*
 * Models a one-operand operator over an integer parameter, giving its value through Valuta and a
 * short XML element with Type 1 and the operator code in the Tipo attribute.
 */
using System;

namespace ClassLibrary1
{
    public enum TipiOperatoreUnario { Invariante, Complemento90 }

    public class OperatoreUnario
    {
        private TipiOperatoreUnario _tipo;
        private int _parametro;

        public TipiOperatoreUnario Tipo { get => _tipo; set => _tipo = value; }
        public int Parametro { get => _parametro; set => _parametro = value; }

        /// <summary>
        /// Invariante, and any type not listed, returns Parametro unchanged; Complemento90 returns
        /// 90 minus it, so 30 gives 60 and 95 gives -5.
        /// </summary>
        public int Valuta()
        {
            switch (_tipo)
            {
                case TipiOperatoreUnario.Invariante:
                    return _parametro;
                case TipiOperatoreUnario.Complemento90:
                    return 90 - _parametro;
                default:
                    return _parametro;
            }
        }
        public string XMLView
        {
            get
            {
                string retVal = "<Operatore Type='1' Tipo='" + (int)_tipo + "'";
                retVal += "/>";
                return retVal;
            }
        }
    }
}
