/*
 * Tests Insediamento. Each type must generate and reload, and Carica must give back what ToString
 * writes. The tests also check the filling of the NPC list, the legality rank drawn from its
 * tables, the range check in Tipo, and how Allineamento reads and compares its nine alignments.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Zalmevo;
using Zalmevo.GDR.DeD;
using Zalmevo.GDR.DeD.DeD35;

namespace IncontriCasualiCittadini.Tests
{
    public class InsediamentoTest
    {
        [Fact]
        public void Insediamento_OgniTipoSiGeneraESiRicarica()
        {
            foreach (Insediamento.Tipo t in Insediamento.Tipo.Tipi)
            {
                var i = new Insediamento(tipo: t);
                // Each generated settlement must reload equal from its own text.
                Assert.Equal(i, Insediamento.Carica(i.ToString()));
                Assert.Equal(t.NumPotereCentrale, i.PoteriCentrali.Length);
                // There is one district per full thousand inhabitants, with at least one: 5500
                // gives 5, and 800 gives 1.
                Assert.Equal(i.Abitanti / 1000 > 0 ? i.Abitanti / 1000 : 1, i.Quartieri.Length);
            }
        }

        [Fact]
        public void Carica_RestituisceCioCheToStringScrive()
        {
            // The last argument comes back as iIncontro, checked as 3 below.
            var tipo = new Insediamento.Tipo("Piccola città", 5001, 12000, 2, new Insediamento.Tipo.LimiteMonete(6000, 1500, 15000), 2, 4, 2, 3);
            var i = new Insediamento("Borgo franco", tipo, new Allineamento("Caotico buono"), abitanti: 5500, primario: 1);
            // An empty Attributo and a set CapoGuardie must also survive the round trip.
            i.Attributo = string.Empty;
            i.CapoGuardie = "Capitano";

            var caricato = Insediamento.Carica(i.ToString());
            Assert.Equal(i, caricato);
            Assert.Equal(1, caricato.iPoterePrimario);
            Assert.Equal(string.Empty, caricato.Attributo);
            Assert.Equal("Capitano", caricato.CapoGuardie);
            Assert.Equal(3, caricato.TipoInsediamento.iIncontro);
            Assert.Equal(i.modLegalità, caricato.modLegalità);
            // Writing the reloaded copy gives the same text again, so the format is stable.
            Assert.Equal(i.ToString(), caricato.ToString());

            // Fewer districts than the inhabitants call for, and a primary power other than the first.
            var poteri = new[] { new Insediamento.PotereCentrale(allineamento: new Allineamento(true, true)), new Insediamento.PotereCentrale(allineamento: new Allineamento(false, false)) };
            // A single district for 5500 inhabitants, where generation would build 5, must still
            // reload unchanged.
            var pochi = new Insediamento(tipo: tipo, poteri: poteri, abitanti: 5500, quartieri: new[] { i.Quartieri[0] }, png: new[] { "Nessuno" }, primario: 1);
            // primario 1 selects the second power, Allineamento(false, false), so legality takes
            // its alignment rather than the first power's.
            Assert.Equal("Caotico malvagio", pochi.modLegalità.Allineamento.ToString());
            Assert.Equal(pochi, Insediamento.Carica(pochi.ToString()));

            var limite = new Insediamento.Tipo.LimiteMonete(6000, 1500, 15000);
            // LimiteMonete has its own text form and reloads equal.
            Assert.Equal(limite, Insediamento.Tipo.LimiteMonete.Carica(limite.ToString()));
        }

        [Fact]
        public void PNG_VociDiRiempimentoEVoceRiassuntiva()
        {
            var i = new Insediamento(tipo: Insediamento.Tipo.Tipi[1], abitanti: 300, png: new[] { "Nessuno" });
            i.setPNG(new[] { "Combattente di livello 8" });
            // 1 + 2 + 4 + 8 characters, so 285 are missing.
            Assert.Equal("Combattente di livello 1", i.PNG[14]);
            Assert.Equal("285 altri", i.PNG[15]);

            int abitanti = 1000;
            // TiraPNG receives the inhabitant count by ref and writes the final count back into
            // it.
            string[] png = Insediamento.Tipo.Tipi[0].TiraPNG(ref abitanti);
            Assert.Contains("Popolano di livello 1", png);
            // Entries use the lowercase form "di livello".
            Assert.DoesNotContain(png, p => p.Contains("Di livello"));
            // The rolled NPCs are fewer than 1000, so the fill tops them up to 1000 (one more
            // when the odd hundreds round the adepti up).
            Assert.InRange(abitanti, 1000, 1001);
            // The list holds one entry per inhabitant.
            Assert.Equal(abitanti, png.Length);

            // The constructor keeps the rolled list as it is: within a class the levels only go
            // down, while a second halving would go back up.
            png = new Insediamento(tipo: Insediamento.Tipo.Tipi[0], abitanti: 50).PNG.Where(p => p.Contains(" di livello ")).ToArray();
            // Consecutive entries with the same first word, the class, must not rise in level, the
            // last word.
            for (int f = 1; f < png.Length; f++)
            {
                if (png[f].Split(' ')[0] == png[f - 1].Split(' ')[0])
                    Assert.True(int.Parse(png[f].Split(' ').Last()) <= int.Parse(png[f - 1].Split(' ').Last()), png[f - 1] + ", " + png[f]);
            }
        }

        [Fact]
        public void Rango_SommaLeTabelleEIColpiDiStato()
        {
            var legale = new Allineamento(true, true);
            // Same tables, different last argument: 0 gives 15, -1 gives 17 and 2 gives 12.
            Assert.Equal(15, new Insediamento.Legalita(ref legale, "Antico", "Nessuna", "Mai", "Molto forte", 0).Rango);
            Assert.Equal(17, new Insediamento.Legalita(ref legale, "Antico", "Nessuna", "Mai", "Molto forte", -1).Rango);
            Assert.Equal(12, new Insediamento.Legalita(ref legale, "Antico", "Nessuna", "Mai", "Molto forte", 2).Rango);
            var caotico = new Allineamento(false, false);
            // Chaotic alignment with the weakest tables goes down to -22.
            Assert.Equal(-22, new Insediamento.Legalita(ref caotico, "Nessuno", "1/4", "Sempre", "Quasi nessuna", 4).Rango);
        }

        [Fact]
        public void Tipo_MinimoOltreIlMassimoLancia()
        {
            // A minimum of 400 above a maximum of 81 is rejected.
            Assert.Throws<MoreThisThatException>(() => new Insediamento.Tipo("Borgo", 400, 81));
        }

        [Fact]
        public void Allineamento_LeggeEScriveINoveAllineamenti()
        {
            Assert.Equal("Legale buono", new Allineamento("Legale buono").ToString());
            // Two nulls read as "Neutrale puro".
            Assert.Equal("Neutrale puro", new Allineamento(null, null).ToString());
            // Keywords such as "caos" and "male" are accepted in place of the full words.
            Assert.Equal("Caotico malvagio", new Allineamento("caos male").ToString());
            // The first argument is the good/evil axis and the second the law/chaos axis. Null
            // means neutral, as in "Neutrale buono".
            Assert.Equal(new[] { "Neutrale", "Buono" }, new Allineamento(true, null).Elementi);
            Assert.True(new Allineamento("Neutrale buono") == new Allineamento(true, null));
            // == also compares with a plain string.
            Assert.True(new Allineamento("Legale neutrale") == "Legale neutrale");
            Assert.True(new Allineamento("Legale buono") != new Allineamento(true, false));
            // Each axis has its own exception for an unreadable word.
            Assert.Throws<InvalidGoodEvilValueException>(() => new Allineamento("Legale rosso"));
            Assert.Throws<InvalidLawChaosValueException>(() => new Allineamento("Verde buono"));
            // Plural and feminine forms read as the same alignment.
            Assert.Equal("Legale buono", new Allineamento("Legali buoni").ToString());
            Assert.Equal("Caotico neutrale", new Allineamento("Caotiche neutrali").ToString());
            Assert.Equal("Neutrale malvagio", new Allineamento("Neutrali malvagi").ToString());
            // Equal alignments share a hash code, so the set keeps one.
            Assert.Single(new HashSet<Allineamento> { new Allineamento("Legale buono"), new Allineamento(true, true) });
        }
    }
}
