/*
 * Shows the user's methods followed by the library's in one list and keeps the description pane,
 * the property editor and the results grid in step with the selected item. Every change to the
 * list or to a method goes through Aggiorna, which rebuilds the list, reselects the given method
 * and calls Mostra; Mostra chooses what the editor may show, and Descrivi writes the text. Esegui
 * copies the three range boxes into the method's statistics configuration, runs the method, and
 * rebuilds the grid from the activated draws. Only methods in statiche.metodiEngine are added or
 * saved; library methods are only listed and run.
 */
using LottoLibraryDL;
using Metodi_Support;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace StudioMetodi
{
    /// <summary>
    /// The main window: the user's and the library's methods, the selected one's description and
    /// editor (user's methods only; a library method is copied first), and its back-test.
    /// </summary>
    public class FormMain : Form
    {
        private ListBox _listaMetodi = new ListBox();
        private TextBox _descrizione = new TextBox();
        private PropertyGrid _proprieta = new PropertyGrid();
        private NumericUpDown _idxStart = new NumericUpDown();
        private NumericUpDown _idxEnd = new NumericUpDown();
        private NumericUpDown _ultimiCasi = new NumericUpDown();
        private DataGridView _risultati = new DataGridView();

        /// <summary>
        /// Null when nothing is selected, so every user of it checks for null first.
        /// </summary>
        private Metodo Selezionato { get => _listaMetodi.SelectedItem as Metodo; }

        public FormMain()
        {
            // Lets a criterion's parameters open up in the editor.
            TypeDescriptor.AddAttributes(typeof(Parametro), new TypeConverterAttribute(typeof(ExpandableObjectConverter)));
            // The title shows whether statiche.licenziato is set.
            Text = "Studio Metodi - " + (statiche.licenziato ? "copia con licenza" : "copia senza licenza");
            Size = new Size(1100, 750);

            FlowLayoutPanel comandi = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            AggiungiPulsante(comandi, "Nuovo", (s, e) => Aggiungi(new Metodo(statiche.archivio)));
            // The copy is set to Utente and goes into the user's list, which makes it editable
            // even when the source is a library method.
            AggiungiPulsante(comandi, "Copia", (s, e) => { if (Selezionato != null) Aggiungi(new Metodo(Selezionato) { Tipo = TipoMetodo.Utente }); });
            // Salva reports failure only through its return value, so the message box is the only
            // sign the user gets.
            AggiungiPulsante(comandi, "Salva", (s, e) => { if (!statiche.metodiEngine.Salva()) MessageBox.Show("Non è stato possibile salvare i metodi.", Text); });
            // With an empty archive this still gives the range 1..1, so the value 1 set below
            // stays inside Minimum and Maximum.
            int numeroEstrazioni = Math.Max(1, statiche.archivio.NumeroEstrazioni);
            AggiungiNumero(comandi, "Dall'estrazione", _idxStart, 1, 1, numeroEstrazioni);
            AggiungiNumero(comandi, "all'estrazione", _idxEnd, numeroEstrazioni, 1, numeroEstrazioni);
            // The minimum of 0 is allowed here only; the label states that 0 means all cases.
            AggiungiNumero(comandi, "Ultimi casi (0 = tutti)", _ultimiCasi, 0, 0, numeroEstrazioni);
            AggiungiPulsante(comandi, "Esegui", Esegui);

            _listaMetodi.Dock = DockStyle.Left;
            _listaMetodi.Width = 260;
            _listaMetodi.FormattingEnabled = true;
            // Each row reads as the method's Tipo followed by its Nome, so the user can tell user
            // methods from library ones that share a name.
            _listaMetodi.Format += (s, e) => e.Value = ((Metodo)e.ListItem).Tipo + " - " + ((Metodo)e.ListItem).Nome;
            _listaMetodi.SelectedIndexChanged += (s, e) => Mostra();
            _descrizione.Dock = DockStyle.Left;
            _descrizione.Width = 420;
            _descrizione.Multiline = true;
            _descrizione.ReadOnly = true;
            _descrizione.ScrollBars = ScrollBars.Both;
            _proprieta.Dock = DockStyle.Fill;
            // Rebuilding the list after an edit makes a changed Nome show up in it; the same
            // object is then reselected.
            _proprieta.PropertyValueChanged += (s, e) => Aggiorna(Selezionato);
            // Under Mono a collection editor closes without PropertyValueChanged, but the grid refreshes.
            _proprieta.SelectedObjectsChanged += (s, e) => Descrivi();
            _risultati.Dock = DockStyle.Bottom;
            _risultati.Height = 280;
            _risultati.ReadOnly = true;
            _risultati.AllowUserToAddRows = false;
            _risultati.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            // Docked controls are laid out from the end of the collection backwards, so comandi
            // takes the top, the grid the bottom, and the two left panes come next. The Fill
            // editor gets whatever space is left because it comes first.
            Controls.AddRange(new Control[] { _proprieta, _descrizione, _listaMetodi, _risultati, comandi });
            // Fills the list with nothing selected, which leaves the description and editor empty.
            Aggiorna(null);
        }

        private void AggiungiPulsante(FlowLayoutPanel comandi, string testo, EventHandler click)
        {
            Button pulsante = new Button { Text = testo, AutoSize = true };
            pulsante.Click += click;
            comandi.Controls.Add(pulsante);
        }
        private void AggiungiNumero(FlowLayoutPanel comandi, string testo, NumericUpDown numero, int valore, int minimo, int massimo)
        {
            comandi.Controls.Add(new Label { Text = testo, AutoSize = true, Anchor = AnchorStyles.Left });
            numero.Minimum = minimo;
            numero.Maximum = massimo;
            // Value is set after the range because NumericUpDown rejects a value outside
            // Minimum..Maximum.
            numero.Value = valore;
            comandi.Controls.Add(numero);
        }
        private void Aggiungi(Metodo metodo)
        {
            statiche.metodiEngine.Metodi.Add(metodo);
            Aggiorna(metodo);
        }
        /// <summary>
        /// User methods are listed before the library's, so a new or copied method always appears
        /// above every library entry.
        /// </summary>
        private void Aggiorna(Metodo selezionato)
        {
            _listaMetodi.Items.Clear();
            foreach (Metodo metodo in statiche.metodiEngine.Metodi.Concat(statiche.libreriaMetodiEngine.Metodi))
                _listaMetodi.Items.Add(metodo);
            // The same object was just added back, so the selection finds it; null clears the
            // selection.
            _listaMetodi.SelectedItem = selezionato;
            // Called directly so the editor and description are refreshed even when setting the
            // selection raises no change event.
            Mostra();
        }
        private void Mostra()
        {
            Metodo metodo = Selezionato;
            // Library methods never reach the editor and stay read-only here; the user copies them
            // to change them.
            _proprieta.SelectedObject = metodo != null && metodo.Tipo == TipoMetodo.Utente ? metodo : null;
            Descrivi();
        }
        private void Descrivi()
        {
            Metodo metodo = Selezionato;
            if (metodo == null)
            {
                _descrizione.Text = "";
                return;
            }
            // Each item of a list goes on its own line, indented four spaces under its heading; an
            // empty list leaves a single blank indented line.
            string aCapo = Environment.NewLine + "    ";
            _descrizione.Text = "Nome: " + metodo.Nome + Environment.NewLine
                + "Commento: " + metodo.Commento + Environment.NewLine
                + "Criteri:" + aCapo + string.Join(aCapo, metodo.Criteri.Select(c => c.ShortDescription)) + Environment.NewLine
                + "Evento attivatore:" + aCapo + string.Join(aCapo, metodo.EventiAttivatori) + Environment.NewLine
                + "Giocata:" + aCapo + string.Join(aCapo, metodo.Giocate);
        }
        private void Esegui(object sender, EventArgs e)
        {
            Metodo metodo = Selezionato;
            if (metodo == null)
                return;
            // The range is stored on the method before Run, so every run uses the values shown in
            // the boxes at that moment.
            metodo.Statistica.Configurazione.IdxStart = (int)_idxStart.Value;
            metodo.Statistica.Configurazione.IdxEnd = (int)_idxEnd.Value;
            metodo.Statistica.Configurazione.UltimiCasi = (int)_ultimiCasi.Value;
            metodo.Run();

            _risultati.Rows.Clear();
            // Columns are rebuilt on every run because the number of criteria differs from method
            // to method.
            _risultati.Columns.Clear();
            _risultati.Columns.Add("Data", "Data");
            foreach (Criterio criterio in metodo.Criteri)
                _risultati.Columns.Add("", criterio.ShortDescription);
            _risultati.Columns.Add("Pronostico", "Pronostico");
            _risultati.Columns.Add("Esito", "Esito");
            foreach (EstrazioneData estrazione in metodo.Statistica.Risultati.EstrazioniAttivate)
            {
                StatisticaEstrazione statistica = metodo.Statistica.Risultati.Dati[estrazione];
                // Each row holds the date, one cell per criterion, then the forecast and the
                // outcome, which gives it as many cells as there are columns.
                List<object> riga = new List<object> { estrazione.Data.ToString("dd/MM/yyyy") };
                foreach (Criterio criterio in metodo.Criteri)
                    riga.Add(statistica.NumeriSortiti[criterio] + " → " + statistica.NumeriCalcolati[criterio]);
                riga.Add(statistica.NumeriPronostico.ToString());
                riga.Add(statistica.EsitiPronostico.ToString());
                _risultati.Rows.Add(riga.ToArray());
            }
        }
    }
}
