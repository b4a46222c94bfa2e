/*
 * Runs xUnit tests of Metodi_Support by building method XML from small string helpers and writing
 * it, with a draws archive, to temporary files. Each method is loaded through MetodiEngine and run
 * over the whole archive. The tests then check the saving and reloading of methods and that a copy
 * edits independently of its source. They also check which draws each activating event selects,
 * the numbers each criterion computes, and the outcome search over the played wheels in the
 * following colpi. The shared archive has seven draws: three in one month and four in the next,
 * with the fourth holding only Bari and the last only Cagliari.
 */
using System.IO;
using System.Linq;
using LottoLibraryDL;
using Metodi_Support;
using Xunit;

namespace MetodiSupport.Tests
{
    public class MetodiTests
    {
        /// <summary>
        /// Each call makes a new temporary file, so tests never share a file.
        /// </summary>
        private static string Scrivi(string testo)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, testo);
            return file;
        }
        /// <summary>
        /// With tipo 1 the value is read from wheel IdxRuota at position IdxPos (both counted from
        /// 0), as the criteria test shows: wheel 0, position 0 gives 60 from Bari.
        /// </summary>
        private static string Parametro(int ruota, int posizione, int operatoreUnario = 0, int fisso = 0, int tipo = 1)
        {
            return "<Parametro Tipo='" + tipo + "' TipoOperatore='" + operatoreUnario + "' IdxPos='" + posizione + "' IdxRuota='" + ruota + "' Fisso='" + fisso + "'/>";
        }
        /// <summary>
        /// Tipo 0 ignores the wheel and position, and the value comes from the Fisso attribute.
        /// </summary>
        private static string Fisso(int valore)
        {
            return Parametro(0, 0, 0, valore, 0);
        }
        private static string Criterio(string param1, OperatoreBinario.TipiOperatoreBinario operatore, string param2)
        {
            // The operator goes into the XML as its enum's integer value.
            return "<Criterio>" + param1 + "<Operatore Type='2' TipoOperatore='" + (int)operatore + "' />" + param2 + "</Criterio>";
        }
        private static string Metodo(string evento, string giocata, params string[] criteri)
        {
            return "<Root><Metodi><Metodo Nome='Prova' Commento='Di prova'><Criteri>" + string.Concat(criteri) + "</Criteri><Eventi>" + evento
                + "</Eventi><Giocate>" + giocata + "</Giocate></Metodo></Metodi></Root>";
        }
        /// <summary>
        /// Val3 holds five position flags; the spy test watches only the second position with
        /// 0;1;0;0;0, and the default watches all five.
        /// </summary>
        private static string Evento(TipoEventoAttivatore tipo, string val1, string val2 = "0", string val3 = "1;1;1;1;1")
        {
            return "<Evento TipoEvento='" + (int)tipo + "' Val1='" + val1 + "' Val2='" + val2 + "' Val3='" + val3 + "'></Evento>";
        }
        /// <summary>
        /// RuoteGioco is a semicolon-separated list of wheel indices: 0 is Bari and 1 is Cagliari.
        /// </summary>
        private static string Giocata(int colpi, string ruote)
        {
            return "<Giocata NumColpi='" + colpi + "' RuoteGioco='" + ruote + "'></Giocata>";
        }
        /// <summary>
        /// Loads the method as Program does, through MetodiEngine, over an archive written from the lines.
        /// </summary>
        private static Metodo Carica(string metodoXml, string archivio = "")
        {
            // The default empty text gives an existing but empty archive file, so no draw is ever
            // read.
            MetodiEngine engine = new MetodiEngine(Scrivi(metodoXml), new ArchivioEstrazioni(Scrivi(archivio), false));
            Assert.True(engine.Carica(TipoMetodo.Utente));
            return engine.Metodi.Single();
        }
        private static Metodo Esegui(Metodo metodo, int ultimiCasi = 0)
        {
            // Covers the whole archive, from draw 1 to the last; an ultimiCasi of 0 keeps every
            // activation.
            metodo.Statistica.Configurazione.IdxStart = 1;
            metodo.Statistica.Configurazione.IdxEnd = metodo.Archivio.NumeroEstrazioni;
            metodo.Statistica.Configurazione.UltimiCasi = ultimiCasi;
            metodo.Run();
            return metodo;
        }
        private static int[] Attivate(Metodo metodo)
        {
            return metodo.Statistica.Risultati.EstrazioniAttivate.Select(e => e.Idx).ToArray();
        }

        /// <summary>
        /// Lines sharing a date form one draw. The fourth draw is separated by tabs and has Bari
        /// only, and the seventh has Cagliari only. Both cases check the reader's splitting and a
        /// wheel that is absent from a draw.
        /// </summary>
        private const string Archivio =
            "2026/10/27 BA 60 45 10 80 90\n2026/10/27 CA 1 2 3 4 5\n" +
            "2026/10/29 BA 5 20 6 7 8\n2026/10/29 CA 11 12 13 14 15\n" +
            "2026/10/31 BA 20 9 10 11 12\n2026/10/31 CA 15 16 7 18 19\n" +
            "2026/11/03\tBA\t60\t45\t10\t80\t90\n" +
            "2026/11/05 BA 1 20 2 3 4\n2026/11/05 CA 21 22 23 24 25\n" +
            "2026/11/07 BA 31 32 33 34 35\n2026/11/07 CA 36 37 38 39 40\n" +
            "2026/11/10 CA 41 20 43 44 45\n";

        [Fact]
        public void SalvaScriveIMetodiCheCaricaRileggeColTipoRichiesto()
        {
            string file = Scrivi(Metodo(Evento(TipoEventoAttivatore.SortitaSpia, "20", "3", "0;1;0;0;1"), Giocata(4, "0;7"),
                Criterio(Parametro(2, 3, 1), OperatoreBinario.TipiOperatoreBinario.DistanzaCiclometrica, Fisso(12))));
            // Points at a file that does not exist, with the flag that turns a missing file into
            // an empty archive.
            ArchivioEstrazioni archivio = new ArchivioEstrazioni(Path.Combine(Path.GetTempPath(), "nessun_archivio.txt"), true);
            MetodiEngine engine = new MetodiEngine(file, archivio);
            Assert.True(engine.Carica(TipoMetodo.Utente));
            // The name holds the XML special characters, so the save and reload must escape and
            // unescape them.
            engine.Metodi[0].Nome = "Ambo <su> 'Bari' & Roma";
            engine.Metodi.Add(new Metodo(archivio));
            Assert.True(engine.Salva());

            MetodiEngine riletto = new MetodiEngine(file, archivio);
            // The type comes from the argument to Carica and not from the file, so methods saved
            // as user methods come back as library methods.
            Assert.True(riletto.Carica(TipoMetodo.Libreria));
            Assert.Equal(engine.Metodi.Select(m => m.XMLView), riletto.Metodi.Select(m => m.XMLView));
            Assert.Equal("Ambo <su> 'Bari' & Roma", riletto.Metodi[0].Nome);
            Assert.All(riletto.Metodi, m => Assert.Equal(TipoMetodo.Libreria, m.Tipo));

            // A missing file makes Carica return false, yet the engine still lists exactly one
            // method.
            MetodiEngine mancante = new MetodiEngine(Path.Combine(Path.GetTempPath(), "nessun_metodo.xml"), archivio);
            Assert.False(mancante.Carica(TipoMetodo.Utente));
            Assert.Single(mancante.Metodi);
        }

        [Fact]
        public void LaCopiaSiModificaSenzaToccareLOriginale()
        {
            Metodo originale = Carica(Metodo(Evento(TipoEventoAttivatore.IndiceMensile, "1"), Giocata(9, "0"),
                Criterio(Parametro(0, 0), OperatoreBinario.TipiOperatoreBinario.Somma90, Parametro(0, 1))));
            // The XML is taken before the copy is edited, so a copy that shared its criteria,
            // events or plays with the original would change this text.
            string prima = originale.XMLView;
            Metodo copia = new Metodo(originale);
            copia.Criteri[0].Param1.IndiceRuota = 5;
            copia.EventiAttivatori[0].Val1 = "3";
            copia.Giocate[0].RuoteGioco.Add(4);

            Assert.Equal(prima, originale.XMLView);
            Assert.Contains("IdxRuota='5'", copia.XMLView);
            Assert.Contains("Val1='3'", copia.XMLView);
            // The play started with wheel 0 only, so after adding 4 the copy lists 0;4.
            Assert.Contains("RuoteGioco='0;4'", copia.XMLView);
        }

        [Fact]
        public void GliEventiAttivanoLeEstrazioniGiuste()
        {
            // Spy 20 on Bari, watched in the second position only: draw 3 has it first, draw 7 has no Bari.
            Metodo spia = Carica(Metodo(Evento(TipoEventoAttivatore.SortitaSpia, "20", "0", "0;1;0;0;0"), Giocata(1, "0")), Archivio);
            Assert.Equal(new[] { 2, 5 }, Attivate(Esegui(spia)));

            // Val1 2 picks the second draw of each month: draws 2 and 5.
            Metodo mensile = Carica(Metodo(Evento(TipoEventoAttivatore.IndiceMensile, "2"), Giocata(1, "0")), Archivio);
            Assert.Equal(new[] { 2, 5 }, Attivate(Esegui(mensile)));
            // With ultimiCasi 1 only the last activation is kept.
            Assert.Equal(new[] { 5 }, Attivate(Esegui(mensile, 1)));
            // 15 fires on a month's last draw; the archive's last draw closes no month.
            mensile.EventiAttivatori[0].Val1 = "15";
            // Draw 3 closes the first month; draw 7 is the archive's last, so it is never marked
            // as the last of its month.
            Assert.Equal(new[] { 3 }, Attivate(Esegui(mensile)));
        }

        [Fact]
        public void ICriteriCalcolanoINumeriDaiSortiti()
        {
            Metodo metodo = Esegui(Carica(Metodo(Evento(TipoEventoAttivatore.IndiceMensile, "1"), Giocata(1, "0"),
                Criterio(Parametro(0, 0), OperatoreBinario.TipiOperatoreBinario.Somma90, Parametro(0, 1)),
                Criterio(Parametro(0, 3), OperatoreBinario.TipiOperatoreBinario.Prodotto90, Parametro(0, 4)),
                Criterio(Parametro(0, 2), OperatoreBinario.TipiOperatoreBinario.DistanzaCiclometrica, Parametro(0, 3)),
                Criterio(Parametro(0, 4, 1), OperatoreBinario.TipiOperatoreBinario.Somma90, Fisso(0)),
                Criterio(Parametro(1, 0), OperatoreBinario.TipiOperatoreBinario.Somma90, Parametro(0, 0))), Archivio));

            // Val1 1 picks the first draw of each month: draws 1 and 4.
            Assert.Equal(new[] { 1, 4 }, Attivate(metodo));
            StatisticaEstrazione ottobre = metodo.Statistica.Risultati.Dati[metodo.Statistica.Risultati.EstrazioniAttivate[0]];
            // Bari in draw 1 is 60 45 10 80 90. Somma90 gives 60+45=105, less 90, so 15.
            // Prodotto90 of 80 and 90 gives 90. The distance from 10 to 80 is 70, and 90-70=20.
            // Cagliari's 1 plus Bari's 60 gives 61.
            Assert.Equal(new[] { 15, 90, 20, 90, 61 }, metodo.Criteri.Select(c => ottobre.NumeriCalcolati[c].Elementi.Single()));
            Assert.Equal(new[] { 60, 45 }, ottobre.NumeriSortiti[metodo.Criteri[0]].Elementi);
            // The fixed parameter enters the drawn numbers as its value, 0.
            Assert.Equal(new[] { 90, 0 }, ottobre.NumeriSortiti[metodo.Criteri[3]].Elementi);
            // The forecast keeps each number once, in criterion order, so the second 90 is
            // dropped.
            Assert.Equal(new[] { 15, 90, 20, 61 }, ottobre.NumeriPronostico.Elementi);

            // Cagliari is absent from the November draw: its criterion computes nothing.
            StatisticaEstrazione novembre = metodo.Statistica.Risultati.Dati[metodo.Statistica.Risultati.EstrazioniAttivate[1]];
            // Draw 4 repeats Bari's numbers from draw 1, so the first three criteria give the same
            // results as in draw 1.
            Assert.Empty(novembre.NumeriCalcolati[metodo.Criteri[4]].Elementi);
            // Only the Bari value that exists is recorded; the missing Cagliari one adds nothing.
            Assert.Equal(new[] { 60 }, novembre.NumeriSortiti[metodo.Criteri[4]].Elementi);
            Assert.Equal(new[] { 15, 90, 20 }, novembre.NumeriPronostico.Elementi);
        }

        [Fact]
        public void LEsitoSiCercaSulleRuoteGiocateNeiColpiSuccessivi()
        {
            // Forecast 7 on Cagliari for two colpi: draw 2 has it on Bari only, draw 3 on Cagliari.
            Metodo metodo = Esegui(Carica(Metodo(Evento(TipoEventoAttivatore.IndiceMensile, "1"), Giocata(2, "1"),
                Criterio(Fisso(7), OperatoreBinario.TipiOperatoreBinario.Somma90, Fisso(0))), Archivio + "2026/12/01 CA 1 2 3 4 5\n2026/12/03 CA 1 2 3 4 5\n"));

            // Two draws are added in a third month, so a third activation, draw 8, has only one
            // draw after it.
            Engine20.EsitoValutazionePrevisione[] esiti = metodo.Statistica.Risultati.EstrazioniAttivate
                .Select(e => metodo.Statistica.Risultati.Dati[e].EsitiPronostico).ToArray();
            Assert.Equal(new[] { 1, 4, 8 }, Attivate(metodo));
            // The 7 on Bari in draw 2 is not counted because Bari is not played; Cagliari has 7 in
            // draw 3, the second colpo.
            Assert.Equal(2, esiti[0].Colpo);
            Assert.Equal(1, esiti[0].Ruota.Indice);
            Assert.Equal(new[] { 7 }, esiti[0].NumeriUsciti.Elementi);
            // Cagliari in draws 5 and 6 has no 7, so no wheel is set and Colpo reports both colpi
            // used.
            Assert.Null(esiti[1].Ruota);
            Assert.Equal(2, esiti[1].Colpo);
            // The archive ends one draw after the last activation.
            Assert.Null(esiti[2].Ruota);
            // Only one colpo is counted because only draw 9 follows draw 8.
            Assert.Equal(1, esiti[2].Colpo);
        }
    }
}
