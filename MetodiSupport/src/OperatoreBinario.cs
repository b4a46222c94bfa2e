/*
 * Wraps one of the three binary operators that Criterio applies, giving its label and its own XML
 * element with Type 2 and the operator code in the Tipo attribute.
 */
using System;
using System.Xml;

namespace Metodi_Support
{
    public class OperatoreBinario
    {
        /// <summary>
        /// Values are stored as integers in XML, so the order fixes the codes: Somma90 is 0,
        /// Prodotto90 1, DistanzaCiclometrica 2.
        /// </summary>
        public enum TipiOperatoreBinario { Somma90, Prodotto90, DistanzaCiclometrica }

        private TipiOperatoreBinario _tipo = TipiOperatoreBinario.Somma90;

        public OperatoreBinario()
        {
        }
        public OperatoreBinario(XmlNode operNode)
        {
            // Reads the code from the Tipo attribute; a missing attribute throws.
            Tipo = (TipiOperatoreBinario)Enum.ToObject(typeof(TipiOperatoreBinario), Convert.ToInt32(operNode.Attributes["Tipo"].Value));
        }
        public override string ToString()
        {
            string retVal = "";
            switch (Tipo)
            {
                case TipiOperatoreBinario.Somma90:
                    retVal = "Somma 90";
                    break;
                case TipiOperatoreBinario.DistanzaCiclometrica:
                    retVal = "Distanza ciclometrica";
                    break;
                case TipiOperatoreBinario.Prodotto90:
                    retVal = "Prodotto 90";
                    break;
            }
            return retVal;
        }
        public string XMLView
        {
            get
            {
                string retVal = "<Operatore Type='2' Tipo='" + (int)Tipo + "'";
                retVal = retVal + "/>" + Environment.NewLine;
                return retVal;
            }
        }
        public TipiOperatoreBinario Tipo { get => _tipo; set => _tipo = value; }
    }

}
