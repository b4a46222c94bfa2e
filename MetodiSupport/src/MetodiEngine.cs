/*
 * Keeps the list of methods tied to one file and one draw archive. Carica replaces the list with
 * the methods read from the file and Salva writes the whole list back through each method's
 * XMLView, so a saved file reads back in the same shape; every method shares the archive passed
 * in.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LottoLibraryDL;
using System.IO;

namespace Metodi_Support
{
    public class MetodiEngine
    {
        private string _metodiFileName;
        private ArchivioEstrazioni _archivio;
        List<Metodo> _metodi = new List<Metodo>();

        public List<Metodo> Metodi { get => _metodi; set => _metodi = value; }

        /// <summary>
        /// The list begins with one new method until Carica replaces it.
        /// </summary>
        public MetodiEngine(string metodiFilename, ArchivioEstrazioni archivio)
        {
            _archivio = archivio;
            _metodiFileName = metodiFilename;
            Metodo newMetodo = new Metodo(_archivio);
            _metodi.Add(newMetodo);
        }
        public bool Carica(TipoMetodo tipoMetodo)
        {
            try
            {
                // The methods are read into a new list first, so a failed load leaves the list
                // unchanged.
                List<Metodo> caricati = new List<Metodo>();
                XmlDocument xDoc = new XmlDocument();
                // With no XmlResolver, external entities or DTDs referenced by the file are not
                // fetched.
                xDoc.XmlResolver = null;
                xDoc.Load(_metodiFileName);
                XmlNodeList metList = xDoc.SelectNodes("/Root/Metodi/*");
                foreach (XmlNode node in metList)
                {
                    Metodo newMetodo = new Metodo(node, _archivio);
                    // Tipo is not stored in the XML, so every loaded method takes the kind passed
                    // in.
                    newMetodo.Tipo = tipoMetodo;
                    caricati.Add(newMetodo);
                }
                _metodi.Clear();
                _metodi.AddRange(caricati);
            }
            catch (Exception)
            {
                // Any failure, from a missing file to a bad attribute, yields false.
                return false;
            }

            return true;
        }
        public bool Salva()
        {
            try
            {
                // The whole document is built in memory before writing; any exception makes Salva
                // return false.
                string xml = "<Root>" + Environment.NewLine+
              "<Metodi>" + Environment.NewLine;
                foreach (Metodo rif in _metodi)
                {
                    xml = xml + rif.XMLView ;
                }
                xml = xml + "</Metodi>" + Environment.NewLine +
             "</Root>" + Environment.NewLine;
                // The file is overwritten completely; the writer is closed even when writing fails.
                using (StreamWriter sw = new StreamWriter(_metodiFileName))
                {
                    sw.WriteLine(xml);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
