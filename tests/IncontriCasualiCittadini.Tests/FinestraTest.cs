/*
 * Drives frmMain through its controls. Tira runs Inizializza, shows the form, sets the four lists
 * and the level, presses btnTira the requested number of times and collects txtIncontro after each
 * press. The tests check how often encounters come out at extreme settings, that choosing a
 * settlement replaces the type of the shared Settaggio.iInsediamento, and that a district roll
 * reaches every entry.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zalmevo.GDR.DeD.DeD35;
using Zalmevo.GDR.DeD.DeD35.IncontriCasualiCittadini;

namespace IncontriCasualiCittadini.Tests
{
    public class FinestraTest
    {
        /// <summary>
        /// Find searches nested controls too; [0] throws when no control has that name.
        /// </summary>
        static T Trova<T>(Form form, string nome) where T : Control => (T)form.Controls.Find(nome, true)[0];

        /// <summary>Sets the window's choices and presses Tira as many times as asked.</summary>
        static string[] Tira(string insediamento, string quartiere, string azione, string famosi, int livello, int volte)
        {
            Settaggio.Inizializza();
            using (var form = new frmMain())
            {
                form.Show();
                Trova<ComboBox>(form, "comboIncontroInsediamento").SelectedItem = insediamento;
                Trova<ComboBox>(form, "comboIncontroQuartiere").SelectedItem = quartiere;
                Trova<ComboBox>(form, "comboIncontroAzione").SelectedItem = azione;
                Trova<ComboBox>(form, "comboIncontroFamosi").SelectedItem = famosi;
                Trova<NumericUpDown>(form, "nmrIncontroLivello").Value = livello;
                var tira = Trova<Button>(form, "btnTira");
                var incontro = Trova<TextBox>(form, "txtIncontro");
                // Select is lazy, so ToArray has to run inside the using block. Otherwise the
                // clicks would happen after the form is disposed.
                return Enumerable.Range(0, volte).Select(_ => { tira.PerformClick(); return incontro.Text; }).ToArray();
            }
        }

        [Fact]
        public void Tira_ModificatoriAltiDannoIncontriQuelliBassiNessuno()
        {
            string[] alti = Tira("Piccolo paese", "Quartiere dei ladri", "In cerca d'azione", "Sì", 30, 400);
            // d20 + 9 > 19: about half of the rolls.
            int incontri = alti.Count(t => t != "Nessuno");
            // With 400 rolls, half would be 200, and the bounds leave room for chance.
            Assert.InRange(incontri, 140, 260);
            Assert.All(alti, t => Assert.False(string.IsNullOrEmpty(t)));

            // At the lowest modifiers and level 1, every press must give "Nessuno".
            Assert.All(Tira("Piccolo paese", "Quartiere nobiliare", "In disparte", "No", 1, 100), t => Assert.Equal("Nessuno", t));
        }

        [Fact]
        public void ListaInsediamento_CambiaIlTipoDelloInsediamentoCondiviso()
        {
            // With zero presses, only the act of choosing the settlement is tested.
            Tira("Metropoli", "Quartiere arcano", "Indifferente", "No", 1, 0);
            // "Metropoli" maps to Tipi[7] and "Borgo" to Tipi[1], so the list follows the order of
            // Tipi.
            Assert.Equal(Insediamento.Tipo.Tipi[7], Settaggio.iInsediamento.TipoInsediamento);
            Assert.Equal(4, Settaggio.iInsediamento.TipoInsediamento.NumPotereCentrale);

            Tira("Borgo", "Quartiere arcano", "Indifferente", "No", 1, 0);
            Assert.Equal(Insediamento.Tipo.Tipi[1], Settaggio.iInsediamento.TipoInsediamento);
        }

        [Fact]
        public void TiraIncontroDelQuartiere_OgniVoceEsce()
        {
            var ladri = Insediamento.Quartiere.Tipo.getQuartiereStandard("Quartiere dei ladri");
            // 2000 rolls are enough for every entry to come out. The distinct results are sorted
            // and compared with the district's list.
            var usciti = Enumerable.Range(0, 2000).Select(_ => ladri.TiraIncontro()).Distinct();
            Assert.Equal(ladri.Incontri.OrderBy(t => t), usciti.OrderBy(t => t));

            // A district with a single entry always returns that entry.
            Assert.Equal("Solo", new Insediamento.Quartiere.Tipo("Quartiere unico", new[] { "Solo" }).TiraIncontro());
        }
    }
}
