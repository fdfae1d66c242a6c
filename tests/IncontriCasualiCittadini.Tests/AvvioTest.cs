/*
 * Tests program start-up. Settaggio.Inizializza writes the translation file when it is missing and
 * reads it back when present, and the entry point records a fatal start-up error in Errore.txt,
 * then Errore_2.txt on the next failure. Ripristina deletes the translation file before calling
 * Inizializza, so the built-in texts are written again. Every test calls it first and again in a
 * finally block, so a failed assertion still leaves the built-in texts behind for the next test.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Zalmevo.GDR.DeD.DeD35.IncontriCasualiCittadini;

// The tests share the program's static texts and the files beside it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IncontriCasualiCittadini.Tests
{
    public class AvvioTest
    {
        static readonly string sCartella = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// The translation file sits under the test run's base directory, where the program looks
        /// for it.
        /// </summary>
        static readonly string sTraduzione = Path.Combine(sCartella, "Traduzioni", "Italiano.txt");

        /// <summary>Writes the built-in texts again, so that the next test starts from them.</summary>
        static void Ripristina()
        {
            File.Delete(sTraduzione);
            Settaggio.Inizializza();
        }

        [Fact]
        public void Avvio_ScriveLaTraduzioneMancanteELeggeQuellaModificata()
        {
            try
            {
                Ripristina();
                // The freshly written built-in translation has nine lines.
                Assert.Equal(9, File.ReadAllLines(sTraduzione).Length);

                // Only the text on disk changes. The second Inizializza must read it back, so the
                // button shows "Lancia" instead of the built-in "Tira".
                File.WriteAllText(sTraduzione, File.ReadAllText(sTraduzione).Replace("Tira", "Lancia"));
                Settaggio.Inizializza();
                using (var form = new frmMain())
                {
                    form.Show();
                    Assert.Equal("Incontri casuali cittadini", form.Text);
                    Assert.Equal("Lancia", form.Controls.Find("btnTira", true)[0].Text);
                    // The settlement list holds 8 entries and the district list 10, and the action
                    // and fame lists start on their default entries.
                    Assert.Equal(8, ((ComboBox)form.Controls.Find("comboIncontroInsediamento", true)[0]).Items.Count);
                    Assert.Equal(10, ((ComboBox)form.Controls.Find("comboIncontroQuartiere", true)[0]).Items.Count);
                    Assert.Equal("Indifferente", ((ComboBox)form.Controls.Find("comboIncontroAzione", true)[0]).SelectedItem);
                    Assert.Equal("Non particolarmente", ((ComboBox)form.Controls.Find("comboIncontroFamosi", true)[0]).SelectedItem);
                }
            }
            finally { Ripristina(); }
        }

        [Fact]
        public void ErroreFatale_FinisceInErroreTxtEPoiInErrore2()
        {
            string[] errori = { Path.Combine(sCartella, "Errore.txt"), Path.Combine(sCartella, "Errore_2.txt") };
            try
            {
                Ripristina();
                // Both reports are deleted first, so the first failure writes Errore.txt and not a
                // numbered name.
                foreach (string e in errori) File.Delete(e);
                // A translation file cut to three lines ends the start.
                File.WriteAllLines(sTraduzione, new[] { "Insediamento", "Quartiere", "Tira" });
                // The entry point runs in-process. The exception does not reach the test; it is
                // expected in Errore.txt.
                typeof(frmMain).Assembly.EntryPoint.Invoke(null, null);
                Assert.Contains(nameof(IndexOutOfRangeException), File.ReadAllText(errori[0]));

                // Errore.txt now exists, so the same failure is written to Errore_2.txt, the same
                // numbering myFile.Crea uses.
                typeof(frmMain).Assembly.EntryPoint.Invoke(null, null);
                Assert.Contains(nameof(IndexOutOfRangeException), File.ReadAllText(errori[1]));
            }
            finally
            {
                foreach (string e in errori) File.Delete(e);
                Ripristina();
            }
        }
    }
}
