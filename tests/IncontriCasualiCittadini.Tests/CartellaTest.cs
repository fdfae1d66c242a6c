using System;
using System.IO;
using Xunit;
using Zalmevo.Files;

namespace IncontriCasualiCittadini.Tests
{
    public class CartellaTest : IDisposable
    {
        readonly string sRadice = Path.Combine(Path.GetTempPath(), "Cartella" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public CartellaTest() { Directory.CreateDirectory(sRadice); }
        public void Dispose() { Directory.Delete(sRadice, true); }

        [Fact]
        public void Crea_ConNuovoNumeraSenzaNuovoSovrascrive()
        {
            string file = sRadice + "nome.txt";
            Assert.Equal("nome.txt", myFile.Crea(file, "uno", true).NomeLogico);
            Assert.Equal("nome_2.txt", myFile.Crea(file, new[] { "due", "righe" }, true).NomeLogico);
            Assert.Equal("nome_3.txt", myFile.Crea(file, new byte[] { 65 }, true).NomeLogico);
            Assert.Equal("nome.txt", myFile.Crea(file, "quattro", false).NomeLogico);
            Assert.Equal("quattro", File.ReadAllText(file));
            Assert.Equal(new[] { "due", "righe" }, new myFile(sRadice + "nome_2.txt").ContenutoMultilinea);
            Assert.Equal("A", File.ReadAllText(sRadice + "nome_3.txt"));
        }
    }
}
