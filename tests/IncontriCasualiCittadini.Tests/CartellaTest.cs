/*
 * Tests myFile and Cartella on real disk folders. xUnit builds a new instance for each test and
 * disposes it afterwards, so each test gets its own temporary root that is removed recursively at
 * the end. The tests create, fill, list, copy, move, empty, delete and merge folders. They check
 * both the returned objects and the files on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using Zalmevo.Files;

namespace IncontriCasualiCittadini.Tests
{
    public class CartellaTest : IDisposable
    {
        /// <summary>
        /// "N" formats the Guid as 32 hex digits with no hyphens. The trailing separator matches
        /// the form in which Cartella writes folder paths.
        /// </summary>
        readonly string sRadice = Path.Combine(Path.GetTempPath(), "Cartella" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public CartellaTest() { Directory.CreateDirectory(sRadice); }
        public void Dispose() { Directory.Delete(sRadice, true); }

        [Fact]
        public void Crea_ConNuovoNumeraSenzaNuovoSovrascrive()
        {
            string file = sRadice + "nome.txt";
            // With the new-file flag set, a taken name gets a numbered suffix: nome.txt, then
            // nome_2.txt, then nome_3.txt.
            Assert.Equal("nome.txt", myFile.Crea(file, "uno", true).NomeLogico);
            Assert.Equal("nome_2.txt", myFile.Crea(file, new[] { "due", "righe" }, true).NomeLogico);
            Assert.Equal("nome_3.txt", myFile.Crea(file, new byte[] { 65 }, true).NomeLogico);
            // Without the flag, the first file is overwritten in place.
            Assert.Equal("nome.txt", myFile.Crea(file, "quattro", false).NomeLogico);
            Assert.Equal("quattro", File.ReadAllText(file));
            Assert.Equal(new[] { "due", "righe" }, new myFile(sRadice + "nome_2.txt").ContenutoMultilinea);
            // The single byte 65 is read back as the text "A".
            Assert.Equal("A", File.ReadAllText(sRadice + "nome_3.txt"));
        }
        [Fact]
        public void Cartella_CreaRiempieCopiaSpostaPulisceCancella()
        {
            string s = Path.DirectorySeparatorChar.ToString();
            Cartella a = Cartella.Crea(sRadice + "a" + s + "b" + s);
            Assert.True(Directory.Exists(sRadice + "a" + s + "b"));
            Assert.Equal("b", a.Nome);
            Assert.Equal(sRadice + "a" + s + "b" + s, a.Percorso.ToString());

            // Name and extension are joined with a dot. On the next line the extension is null and
            // the full name is passed instead.
            Assert.Equal("nota.txt", a.AggiungiFile("nota", "txt", "uno").NomeLogico);
            a.AggiungiFiglia("c").AggiungiFile("dati.bin", null, new byte[] { 1, 2 });
            // Stampa writes "name:path", then a line of child folders and a line of files.
            // Carriage returns are removed so the comparison holds with either line ending.
            Assert.Equal("b:" + a.Percorso + "\n" + "Directories:c\nFiles:nota.txt", a.Stampa().Replace("\r", ""));
            Assert.Equal("nota_2.txt", a.AggiungiFile("nota", "txt", "due", true).NomeLogico);

            // Copia copies the whole tree, including the child folder and its bytes.
            Cartella copia = a.Copia(sRadice + "copia" + s);
            Assert.Equal(new[] { "c" }, copia.Figlie.Select(c => c.Nome));
            Assert.Equal(new[] { "nota.txt", "nota_2.txt" }, copia.Files.Select(f => f.NomeLogico).OrderBy(n => n));
            Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes(sRadice + "copia" + s + "c" + s + "dati.bin"));
            // Copying onto an existing folder throws instead of merging.
            Assert.Throws<DirectoryAlreadyExistException>(() => a.Copia(sRadice + "copia" + s));

            // The target is given without a trailing separator, yet Esistente finds it written
            // with one.
            copia.Sposta(sRadice + "spostata");
            Assert.False(Directory.Exists(sRadice + "copia"));
            Assert.True(Cartella.Esistente(sRadice + "spostata" + s, out Cartella spostata));
            // Equality and hash code both follow the folder path, so the moved object and the one
            // looked up again count as one.
            Assert.Equal(copia, spostata);
            Assert.Single(new HashSet<Cartella> { copia, spostata });
            // The original folder remains a different folder from the moved copy.
            Assert.NotEqual(a, spostata);

            // Pulisci empties the folder but keeps it.
            spostata.Pulisci();
            Assert.Equal(0, spostata.NumeroElementi);
            // After Cancella, Esistente returns false, while the constructor throws for the
            // missing folder.
            a.Cancella();
            Assert.False(Directory.Exists(sRadice + "a" + s + "b"));
            Assert.False(Cartella.Esistente(sRadice + "a" + s + "b" + s, out _));
            Assert.Throws<DirectoryNotFoundException>(() => new Cartella(sRadice + "a" + s + "b" + s));
        }

        [Fact]
        public void Unisci_PortaFileESottocartelleQuiECancellaLaSorgente()
        {
            string s = Path.DirectorySeparatorChar.ToString();
            Cartella qui = Cartella.Crea(sRadice + "qui" + s);
            Cartella sorgente = Cartella.Crea(sRadice + "sorgente" + s);
            sorgente.AggiungiFile("f.txt", null, "f");
            sorgente.AggiungiFiglia("sotto").AggiungiFile("g.txt", null, "g");

            // Unisci moves files and subfolders into qui, keeping their relative places, and then
            // deletes the source folder.
            qui.Unisci(sorgente);
            Assert.Equal("f", File.ReadAllText(sRadice + "qui" + s + "f.txt"));
            Assert.Equal("g", File.ReadAllText(sRadice + "qui" + s + "sotto" + s + "g.txt"));
            Assert.False(Directory.Exists(sRadice + "sorgente"));
        }
    }
}
