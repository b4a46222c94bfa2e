/*
 * Prepares shared application state and then runs the Windows Forms main window. Startup fills the
 * static fields of statiche with paths, opens the draw archive, and builds and loads two method
 * engines over that one archive. It then records the activation result in licenziato. All of this
 * happens before Application.Run, so the fields are set by the time FormMain is created.
 */
using GestoreLicenzeBL;
using LottoLibraryDL;
using Metodi_Support;
using System;
using System.IO;
using System.Windows.Forms;

namespace StudioMetodi
{
    static class Program
    {
        /// <summary>
        /// Punto di ingresso principale dell'applicazione.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Startup();
            Application.Run(new FormMain());
        }

        static void Startup()
        {
            // The trailing backslash lets a file name be appended directly.
            statiche.ExecutionPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\";

            statiche.DBFileName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Studio Metodi\\archivio_lotto.txt";
            // The archive must exist before the two engines below, because both receive this same
            // instance.
            statiche.archivio = new ArchivioEstrazioni(statiche.DBFileName, true);

            statiche.configFileName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Studio Metodi\\settings.xml";

            statiche.metodiFilename = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Studio Metodi\\Metodi.xml";
            statiche.libreriaMetodiFilename = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Studio Metodi\\LibreriaMetodi.xml";

            statiche.metodiEngine = new MetodiEngine(statiche.metodiFilename, statiche.archivio);
            // The user list loads as Utente and the library as Libreria; both read from the same
            // per-user folder.
            statiche.metodiEngine.Carica(TipoMetodo.Utente);

            // This second engine shares the archive but reads its own file.
            statiche.libreriaMetodiEngine = new MetodiEngine(statiche.libreriaMetodiFilename, statiche.archivio);
            statiche.libreriaMetodiEngine.Carica(TipoMetodo.Libreria);

            try
            {
                // Any exception while constructing or checking goes to the catch, leaving
                // licenziato false.
                Activation activation = new Activation(statiche.configFileName, statiche.uniqueSoftwareId);
                if (!activation.CheckAttivazione())
                {
                }
                else
                {
                    // Only a successful check sets licenziato; a false result keeps its default of
                    // false.
                    statiche.licenziato = true;
                }
            }
            catch
            {
                statiche.licenziato = false;
            }
        }


    }

    /// <summary>
    /// Process-wide state that Startup writes once at launch.
    /// </summary>
    public static class statiche
    {
        public static string DBFileName = "";
        public static ArchivioEstrazioni archivio = null;
        public static string ExecutionPath = "";

        public static string configFileName = "";

        public static bool licenziato = false;

        /// <summary>
        /// Passed to Activation together with the settings file path.
        /// </summary>
        public static int uniqueSoftwareId = 44;

        public static string metodiFilename = "";
        public static string libreriaMetodiFilename = "";
        public static MetodiEngine metodiEngine = null;
        public static MetodiEngine libreriaMetodiEngine = null;
    }
}
