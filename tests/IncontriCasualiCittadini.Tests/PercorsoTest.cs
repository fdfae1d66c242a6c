using Xunit;
using Zalmevo.Percorsi;
using Zalmevo.Variabili;

namespace IncontriCasualiCittadini.Tests
{
    public class PercorsoTest
    {
        static readonly string s = Etichette.cSlash[0].ToString();

        [Fact]
        public void IsPercorso_AccettaIPercorsiAssolutiEGliIndirizzi()
        {
            Assert.True(Percorso.isPercorso("C:\\a\\\\f.txt", out Percorso p));
            Assert.Equal('C', p.Disco);
            Assert.Equal(new[] { "a" }, p.Cartelle);
            Assert.Equal("f", p.File);
            Assert.Equal("txt", p.Estensione);
            Assert.Equal("C:" + s + "a" + s + "f.txt", p.ToString());

            Assert.True(Percorso.isPercorso("/a/b/", out p));
            Assert.Equal(new[] { "a", "b" }, p.Cartelle);
            Assert.Equal(s + "a" + s + "b" + s, p.ToString());
            Assert.Equal(p, new Percorso(Etichette.cSlash[0], new[] { "a", "", "b" }, "", "", Etichette.cSlash[0]));

            Assert.True(Percorso.isPercorso("http://www.example.com/a/", out p));
            Assert.IsType<PercorsoRete>(p);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        [InlineData("a/b")]
        [InlineData("C:a")]
        [InlineData("/a:b")]
        [InlineData("/a|b")]
        [InlineData("/a*b")]
        [InlineData("/a<b>")]
        [InlineData("/a?b")]
        [InlineData("/a\"b")]
        public void IsPercorso_RifiutaIPercorsiRelativiOConCaratteriVietati(string testo)
        {
            Assert.False(Percorso.isPercorso(testo));
        }

        [Fact]
        public void IsInterno_SoloPercorsiLocaliSottoLaRadice()
        {
            Assert.True(Percorso.isInterno("/a/b/", string.Empty));
            Assert.True(Percorso.isInterno("/a/b/", "/a/"));
            Assert.False(Percorso.isInterno("/c/b/", "/a/"));
            Assert.False(Percorso.isInterno("http://www.example.com/a/", string.Empty));
        }
    }
}
