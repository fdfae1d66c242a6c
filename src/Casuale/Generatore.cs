using System;

namespace Zalmevo.Casuale
{
    /// <summary>Dice roller.</summary>
    public class Generatore
    {
        readonly Random rRandom;

        /// <summary>A seme of 0 means unseeded, so each run rolls differently.</summary>
        public Generatore(int seme)
        {
            rRandom = seme == 0 ? new Random() : new Random(seme);
        }

        /// <summary>
        /// Rolls numero dice of facce faces, gives each die in tiri and returns their sum plus
        /// modificatore.
        /// </summary>
        public int Tira(out int[] tiri, int numero, int facce, int modificatore)
        {
            tiri = new int[numero];
            int somma = modificatore;
            for (int f = 0; f < numero; f++)
            {
                tiri[f] = rRandom.Next(1, facce + 1);
                somma += tiri[f];
            }
            return somma;
        }
    }
}
