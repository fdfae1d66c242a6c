/*
 * Tests Percorso, PercorsoRete and Url. The path tests cover accepted and rejected absolute paths,
 * parsing into drive, folders, name and extension, and containment under a root. The address tests
 * cover splitting a URL into user, password, host, port, query and fragment, default ports,
 * rejected user info that looks like a host, and domain parsing.
 */
using System;
using Xunit;
using Zalmevo;
using Zalmevo.Percorsi;
using Zalmevo.Variabili;

namespace IncontriCasualiCittadini.Tests
{
    public class PercorsoTest
    {
        /// <summary>
        /// Expected texts are built from the first Etichette.cSlash entry, the separator ToString
        /// writes.
        /// </summary>
        static readonly string s = Etichette.cSlash[0].ToString();

        [Fact]
        public void IsPercorso_AccettaIPercorsiAssolutiEGliIndirizzi()
        {
            // In C# this literal is C:\a\\f.txt. The empty folder between the doubled separators
            // is dropped, leaving only "a".
            Assert.True(Percorso.isPercorso("C:\\a\\\\f.txt", out Percorso p));
            Assert.Equal('C', p.Disco);
            Assert.Equal(new[] { "a" }, p.Cartelle);
            Assert.Equal("f", p.File);
            Assert.Equal("txt", p.Estensione);
            Assert.Equal("C:" + s + "a" + s + "f.txt", p.ToString());

            Assert.True(Percorso.isPercorso("/a/b/", out p));
            Assert.Equal(new[] { "a", "b" }, p.Cartelle);
            Assert.Equal(s + "a" + s + "b" + s, p.ToString());
            // The constructor drops empty folder names as well, so the two paths are equal.
            Assert.Equal(p, new Percorso(Etichette.cSlash[0], new[] { "a", "", "b" }, "", "", Etichette.cSlash[0]));

            Assert.True(Percorso.isPercorso("http://www.example.com/a/", out p));
            // Address text gives the PercorsoRete subtype.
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
            // An empty root accepts any local path, while an address never counts as internal.
            Assert.True(Percorso.isInterno("/a/b/", string.Empty));
            Assert.True(Percorso.isInterno("/a/b/", "/a/"));
            Assert.False(Percorso.isInterno("/c/b/", "/a/"));
            Assert.False(Percorso.isInterno("http://www.example.com/a/", string.Empty));
        }
        [Fact]
        public void PercorsoRete_ScomponeERicomponeLIndirizzo()
        {
            const string testo = "http://user:pw@www.example.com:8080/a/b/?x=1&y=2#frag";
            var rete = new PercorsoRete(testo);
            // ToString keeps host, port and folders, and leaves out scheme, user info, query and
            // fragment. Uri keeps the whole address.
            Assert.Equal("//www.example.com:8080/a/b/", rete.ToString());
            Assert.Equal(new Uri(testo), rete.Uri);
            Assert.Equal("user", rete.Utente);
            Assert.Equal("pw", rete.Password);
            // The query splits on & into name/value pairs. A name without = gets an empty value,
            // as the last assertion shows.
            Assert.Equal(new[] { new[] { "x", "1" }, new[] { "y", "2" } }, rete.Query);
            Assert.Equal(new[] { new[] { "frag" } }, rete.Fragments);

            var uri = new PercorsoRete(new Uri("http://www.example.com/a/"));
            Assert.True(uri.Equals("http://www.example.com/a/"));
            Assert.True(uri.Equals(new PercorsoRete("http://www.example.com/a/")));
            Assert.False(uri.Equals("http://www.example.com/b/"));
            // A Url with the same domain matches even without "www".
            Assert.True(uri.Equals(new Url("example.com")));

            var file = new PercorsoRete(new Uri("file:///a/f.txt"));
            Assert.Equal("f", file.File);
            Assert.Equal(new Uri("file:///a/f.txt"), file.Uri);
            Assert.Equal(new[] { new[] { "x", "" } }, new PercorsoRete(new Uri("http://www.example.com/?x")).Query);
        }

        [Fact]
        public void PercorsoRete_PorteEProtocolliPredefiniti()
        {
            // A null IP is written as host "Localhost".
            Assert.Equal("//Localhost/a/f.txt", new PercorsoRete((IP)null, new[] { "a" }, "f", "txt").ToString());
            var https = new PercorsoRete(IP.LocalHost, protocollo: "https", porta: -1);
            // Port -1 takes the protocol's default: https gives 443, which the Uri then omits.
            // "ssh" gets no default and throws.
            Assert.Equal(443, https.Porta);
            Assert.Equal("https://127.0.0.1/", https.Uri.ToString());
            Assert.Throws<InvalidException>(() => new PercorsoRete((Url)null, protocollo: "ssh", porta: -1));
        }

        [Fact]
        public void PercorsoRete_RifiutaPhishingEPercorsiLocali()
        {
            // User info that looks like a host throws PhishingAttemptException, whether it appears
            // in the text or is passed as utente. A local path throws InvalidException.
            Assert.Throws<PhishingAttemptException>(() => new PercorsoRete("http://www.evil.com@www.example.com/"));
            Assert.Throws<PhishingAttemptException>(() => new PercorsoRete((IP)null, utente: "www.evil.com"));
            Assert.Throws<InvalidException>(() => new PercorsoRete("/a/b/"));
        }

        [Fact]
        public void Url_LeggeDominiEstensioneEHostLocale()
        {
            var url = new Url("www.example.com");
            Assert.True(url.Equals("example.com"));
            Assert.Equal("www.example.com", url.ToString());
            // Domain labels are lowercased, and the port and last label are dropped:
            // "Sub.Example.uk:80" gives sub and example.
            Assert.Equal(new[] { "sub", "example" }, new Url("Sub.Example.uk:80").Dominio);
            Assert.True(Url.isUrl("127.0.0.1"));
            Assert.False(Url.isUrl("192.0.2.1"));
            Assert.False(Url.isUrl("example.c"));
            Assert.False(Url.isUrl("example"));
            Assert.Throws<InvalidException>(() => new Url("example"));
        }
    }
}
