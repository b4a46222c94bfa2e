/*
 * Pairs two Parametro operands with a binary operator and turns them into one number for a draw.
 * CalcolaNumero asks each operand for its values and its drawn numbers, merges the drawn numbers
 * and combines the first value of each operand. XMLView and the XmlNode constructor share one
 * child order, operand, operator, operand, so a saved criterion reloads with the same fields.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LottoLibraryDL;

namespace Metodi_Support
{
    public class Criterio
    {
        private Parametro _param1;
        private OperatoreBinario.TipiOperatoreBinario _operatore;
        private Parametro _param2;

        public Parametro Param2 { get => _param2; set => _param2 = value; }
        public OperatoreBinario.TipiOperatoreBinario Operatore { get => _operatore; set => _operatore = value; }
        public Parametro Param1 { get => _param1; set => _param1 = value; }

        /// <summary>
        /// Defaults to Somma90 between two fresh operands.
        /// </summary>
        public Criterio()
        {
            _param1 = new Parametro();
            _operatore = OperatoreBinario.TipiOperatoreBinario.Somma90;
            _param2 = new Parametro();
        }
        /// <summary>
        /// Children are read by position: 0 is the first operand, 1 the operator, 2 the second,
        /// matching what XMLView writes; the operator code comes from the TipoOperatore attribute
        /// as an integer mapped onto the enum.
        /// </summary>
        public Criterio(XmlNode nodoCriterio)
        {
            XmlNode op1 = nodoCriterio.ChildNodes[0];
            XmlNode op2 = nodoCriterio.ChildNodes[2];
            XmlNode operatore = nodoCriterio.ChildNodes[1];

            _param1 = new Parametro(op1);
            _operatore = (OperatoreBinario.TipiOperatoreBinario)Enum.ToObject(typeof(OperatoreBinario.TipiOperatoreBinario), Convert.ToInt32(operatore.Attributes["TipoOperatore"].Value));
            _param2 = new Parametro(op2);
        }
        /// <summary>
        /// Operands go through Parametro.Clone rather than sharing the source's references; the
        /// operator is an enum value and is copied directly.
        /// </summary>
        public Criterio(Criterio rifCriterio)
        {
            _param1 = rifCriterio.Param1.Clone();
            _operatore = rifCriterio._operatore;
            _param2 = rifCriterio.Param2.Clone();
        }
        public string XMLView
        {
            get
            {
                string retVal = "<Criterio>" + Environment.NewLine;

                retVal += _param1.XMLView;
                retVal += "<Operatore Type='2' TipoOperatore='" + (int)_operatore + "' />" + Environment.NewLine;
                retVal += _param2.XMLView;
                retVal = retVal + "</Criterio>" + Environment.NewLine;
                return retVal;
            }
        }
        /// <summary>
        /// numSortiti gathers the first operand's drawn numbers, then the second's. The result
        /// stays empty when either operand yields no value; otherwise only element 0 of each feeds
        /// the operator, and an operator not listed in the switch also leaves it empty.
        /// </summary>
        public Numeri CalcolaNumero(EstrazioneData estrazione, out Numeri numSortiti)
        {
            Numeri retVal = new Numeri();
            Numeri v1;
            Numeri v2;
            numSortiti = new Numeri();
            Numeri subSortiti;
            v1 = _param1.CalcolaValore(estrazione, out subSortiti);
            numSortiti.Elementi.AddRange(subSortiti.Elementi);
            v2 = _param2.CalcolaValore(estrazione, out subSortiti);
            numSortiti.Elementi.AddRange(subSortiti.Elementi);

            if (v1.Elementi.Count > 0 && v2.Elementi.Count > 0)
            {
                switch (_operatore)
                {
                    case OperatoreBinario.TipiOperatoreBinario.Somma90:
                        retVal.Elementi.Add(utility.SommaNovanta(v1.Elementi[0], v2.Elementi[0]));
                        break;
                    case OperatoreBinario.TipiOperatoreBinario.Prodotto90:
                        // The product goes through SommaNovanta with 0 as second argument, so
                        // operands 7 and 20 pass 140 and 0.
                        int p = v1.Elementi[0] * v2.Elementi[0];
                        retVal.Elementi.Add(utility.SommaNovanta(p, 0));
                        break;
                    case OperatoreBinario.TipiOperatoreBinario.DistanzaCiclometrica:
                        retVal.Elementi.Add(utility.GetDistanzaCiclometrica(v1.Elementi[0], v2.Elementi[0]));
                        break;
                }
            }
            return retVal;
        }

        public string ShortDescription
        {
            get
            {
                // Builds text like "[a]  Somma90 [b]": the operator label carries its own spaces,
                // so two spaces follow the first bracket.
                string retVal = "[";
                retVal += _param1.ShortDescription + "] ";
                switch (_operatore)
                {
                    case OperatoreBinario.TipiOperatoreBinario.DistanzaCiclometrica:
                        retVal += " Dist. Cicl. ";
                        break;
                    case OperatoreBinario.TipiOperatoreBinario.Somma90:
                        retVal += " Somma90 ";
                        break;
                    case OperatoreBinario.TipiOperatoreBinario.Prodotto90:
                        retVal += " Prodotto90 ";
                        break;
                }
                retVal = retVal + "[" + _param2.ShortDescription + "]";
                return retVal;
            }
        }
    }
}
