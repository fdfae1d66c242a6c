using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Zalmevo.Variabili;
using static Zalmevo.GDR.DeD.Comune;

namespace Zalmevo.GDR.DeD.DeD35
{
    /// <summary>Insediamento @ DeD 3.5</summary>
    public class Insediamento
    {
        /// <summary>Nome dell'insediamento</summary>
        private string sNome;
        /// <summary>Attributo dell'insediamento</summary>
        private string sAttributo;
        /// <summary>Eroe che guida le guardie (sotto di lui c'è il Comandante)</summary>
        private string sMaresciallo;
        /// <summary>Numero di abitanti</summary>
        private int iAbitanti;
        /// <summary>Tipo dell'insediamento</summary>
        private Tipo tTipo;
        /// <summary>Allineamento dell'insediamento</summary>
        private Allineamento aAllineamento;
        /// <summary>Legalità dell'insediamento</summary>
        private Legalita lLegalita;

        /// <summary>Nome dell'insediamento</summary>
        /// <exception cref="ArgumentNullException">String.IsNullOrEmpty()</exception>
        public string Nome
        {
            get { return this.sNome; }
            set
            {
                if (string.IsNullOrEmpty(value)) {
                    throw new ArgumentNullException();
                }
                this.sNome = value;
            }
        }
        /// <summary>Numero di abitanti dell'insediamento</summary>
        /// <exception cref="ArgumentNullException">(value &lt; 1)</exception>
        /// <exception cref="ArgumentOutOfRangeException">(value &lt; Tipo.MinAbitanti) || (value &gt; Tipo.MaxAbitanti)</exception>
        public int Abitanti
        {
            get { return this.iAbitanti; }
            set
            {
                if (value < 1) {
                    throw new ArgumentNullException();
                }
                if (this.TipoInsediamento.MinAbitanti > 0) {
                    if (value < this.TipoInsediamento.MinAbitanti) {
                        throw new ArgumentOutOfRangeException();
                    }
                }
                if (this.TipoInsediamento.MaxAbitanti > 0) {
                    if (value > this.TipoInsediamento.MaxAbitanti) {
                        throw new ArgumentOutOfRangeException();
                    }
                }
                this.iAbitanti = value;
            }
        }
        /// <summary>Numero di bambini dell'insediamento</summary>
        public int Bambini
        {
            get { return (this.iAbitanti/100) * 40; }
        }
        /// <summary>Numero di membri di gilde dell'insediamento</summary>
        public int MembriGilde
        {
            get { return this.iAbitanti/10; }
        }
        /// <summary>Array dei personaggi non giocanti contenuti nell'insediamento</summary>
        /// <exception cref="ArgumentNullException">(value == null)</exception>
        /// <exception cref="EmptyArrayException">(value.Length == 0)</exception>
        public string[] PNG
        {
            get { return this.lstPNG.ToArray(); }
            set
            {
                if (value == null) {
                    throw new ArgumentNullException();
                }
                int i = value.Length;
                if (i < 1) {
                    throw new EmptyArrayException();
                }
                this.lstPNG.Clear();
                for (int f = 0; f < i; f++) {
                    if (string.IsNullOrEmpty(value[f]) == false) {
                        this.lstPNG.Add(value[f]);
                    }
                }
                if (this.lstPNG.Count < 1) {
                    throw new EmptyArrayException();
                }
            }
        }
        /// <summary>Allineamento dell'insediamento</summary>
        /// <exception cref="ArgumentNullException">(value == null)</exception>
        public Allineamento Allineamento
        {
            get { return this.aAllineamento; }
            set
            {
                if (value is null) {
                    throw new ArgumentNullException();
                }
                this.aAllineamento = value;
            }
        }
        /// <summary>Attributo dell'insediamento</summary>
        /// <remarks>Se viene assegnato null o stringa vuota, viene assegnata stringa vuota (in altri termini Attributo non è obbligatorio)</remarks>
        public string Attributo
        {
            get { return this.sAttributo; }
            set
            {
                if (string.IsNullOrEmpty(value)) {
                    value = string.Empty;
                }
                this.sAttributo = value;
            }
        }
        public Tipo TipoInsediamento
        {
            get { return this.tTipo; }
            set
            {
                if (value == null) {
                    throw new ArgumentNullException();
                }
                this.tTipo = value;
            }
        }
        public PotereCentrale[] PoteriCentrali
        {
            get { return this.lstPoteri.ToArray(); }
            set
            {
                if (value == null) {
                    throw new ArgumentNullException();
                }
                if (value.Length < 1) {
                    throw new ArgumentNullException();
                }
                this.lstPoteri.Clear();
                int i = value.Length;
                for (int f = 0; f < i; f++) {
                    if (value[f] != null) {
                        this.lstPoteri.Add(value[f]);
                    }
                }
                if (this.lstPoteri.Count < 1) {
                    throw new ArgumentNullException();
                }
            }
        }
        /// <summary>Potere centrale primario, inclusivo del quartiere dove è inserito il palazzo del governo</summary>
        /// <remarks>Di solito coincide con il primo potere centrale scritto dalla lista</remarks>
        public PotereCentrale PotereCentralePrimario
        {
            // Indexes the array copy of the powers, so a value of iPoterePrimario at or past the
            // number of powers throws IndexOutOfRangeException.
            get { return this.PoteriCentrali[this.iPoterePrimario]; }
        }
        /// <summary>Legalità dell'insediamento</summary>
        /// <exception cref="ArgumentNullException">(value == null)</exception>
        /// <remarks>
        /// Aggiorna:
        /// -Punteggio legalità
        /// -Imposizione della legge
        /// </remarks>
        public Legalita modLegalità
        {
            get { return this.lLegalita; }
            set
            {
                if (value == null) {
                    throw new ArgumentNullException();
                }
                // A new Legalita is built from the fields of the assigned value, so it is a copy
                // and later changes to the caller's object do not reach it. Its alignment comes
                // from the primary power, not from the assigned value, so the Allineamento stored
                // in the value is dropped here.
                this.lLegalita = new Legalita(ref this.PotereCentralePrimario.refAllineamento, value.CodicePenale, value.Corruzione, value.StatusSociale, value.ImposizioneLegge, value.ColpiStato, value.iAltro);
            }
        }
        /// <summary>Capo delle guardie</summary>
        /// <exception cref="ArgumentNullException">String.IsNullOrEmpty()</exception>
        public string CapoGuardie
        {
            get { return this.sMaresciallo; }
            set
            {
                if (string.IsNullOrEmpty(value)) {
                    throw new ArgumentNullException();
                }
                this.sMaresciallo = value;
            }
        }
        /// <summary>Numero di guardie</summary>
        public int Guardie
        {
            get
            {
                int i = this.iAbitanti/100;
                if (i < 1) {
                    i = 1;
                }
                return i;
            }
        }
        /// <summary>Numero di reclute in caso di mobilitazione totale delle guardie</summary>
        /// <remarks>Metodo secondo manuale ambientazione "il grande regno"</remarks>
        public int Coscritti
        {
            get
            {
                int i = this.iAbitanti/20;
                if (i < 1) {
                    i = 1;
                }
                return i;
            }
        }
        /// <summary>Numero di quartieri dell'insediamento, se inferiore a 1 viene incrementato a 1</summary>
        /// <remarks>Metodo secondo manuale ambientazione "il grande regno"</remarks>
        private int numQuartieri
        {
            get
            {
                int i = this.iAbitanti/1000;
                if (i < 1) {
                    i = 1;
                }
                return i;
            }
        }
        /// <summary>Quartieri dell'insediamento</summary>
        /// <exception cref="ArgumentNullException">(value == null) || (value.Length &lt; 1)</exception>
        /// <remarks>Vengono mantenuti al massimo tanti quartieri quanti ne prevede il numero di abitanti</remarks>
        public Quartiere[] Quartieri
        {
            get { return this.vQuartieri; }
            set
            {
                if (value == null) {
                    throw new ArgumentNullException();
                }
                if (value.Length < 1) {
                    throw new ArgumentNullException();
                }
                int n = 1;
                int i = value.Length;
                int p = 0;
                if (this.numQuartieri > 0) {
                    n = this.numQuartieri;
                }
                this.vQuartieri = new Quartiere[n];
                for (int f = 0; f < i; f++) {
                    if (value[f] != null) {
                        this.vQuartieri[p] = value[f];
                        p++;
                        if (p >= n) {
                            return;
                        }
                    }
                }
            }
        }
        private List<string> lstPNG { get; set; } = new List<string>();
        /// <summary>Quel pote centrale che possiede il palazzo del governo</summary>
        /// <remarks>Contiene 0 se il palazzo non possiede palazzo del governo</remarks>
        public int iPoterePrimario { get; private set; } = 0;
        private List<PotereCentrale> lstPoteri { get; } = new List<PotereCentrale>();
        private Quartiere[] vQuartieri { get; set; } = new Quartiere[1];

        /// <summary>Crea un nuovo insediamento</summary>
        public Insediamento(string nome = "", Tipo tipo = null, Allineamento allineamento = null, string attributo = "", PotereCentrale[] poteri = null, int abitanti = -1, Quartiere[] quartieri = null, Legalita legalita = null, string[] png = null, int primario = 0)
        {
            if (tipo == null) {
                tipo = Tipo.TiraTipo();
            }
            if (string.IsNullOrEmpty(nome)) {
                nome = tipo.Nome;
            }
            if (abitanti < 0) {
                abitanti = tipo.TiraAbitanti();
            }
            if (allineamento is null) {
                allineamento = TiraAllineamento();
            }
            if (string.IsNullOrEmpty(attributo)) {
                attributo = TiraAttributo();
            }
            if (poteri == null) {
                poteri = tipo.TiraPoteriCentrali();
            }
            if (primario < 0) {
                primario = 0;
            }
            if (primario >= poteri.Length) {
                primario = 0;
            }

            this.Nome = nome;
            this.TipoInsediamento = tipo;
            this.Abitanti = abitanti;
            this.Allineamento = allineamento;
            this.Attributo = attributo;
            this.CapoGuardie = TiraCapoGuardie();
            this.PoteriCentrali = poteri;
            this.iPoterePrimario = primario;

            if (legalita == null) {
                legalita = new Legalita(ref this.PotereCentralePrimario.refAllineamento, string.Empty);
            }
            int t, f;
            Quartiere.Tipo c;
            if (quartieri == null) {
                t = this.numQuartieri;
                quartieri = new Quartiere[t];
                f = 0;
                while (f < t) {
                    c = Quartiere.Tipo.TiraTipo();
                    quartieri[f] = new Quartiere(c.Nome, c);
                    f += 1;
                }
            }
            this.modLegalità = legalita;
            this.Quartieri = quartieri;

            if (png == null)
            {
                // The rolled list is already expanded by level, so it is not passed to setPNG. The
                // inhabitants are already stored, so a larger NPC count leaves Abitanti as it is.
                this.PNG = tipo.TiraPNG(ref abitanti);
            } else
            {
                this.PNG = png;
            }
        }
        public void setPNG(string[] altolivello)
        {
            if (altolivello == null) {
                throw new ArgumentNullException();
            }
            int i = altolivello.Length;
            if (i < 1) {
                throw new ArgumentNullException();
            }
            this.lstPNG.Clear();
            for (int f = 0; f < i; f++) {
                // Each entry must contain "di livello" in lower case followed by an integer. The
                // class name ends one character before that marker, to drop the space in front of
                // it; if the marker is missing, IndexOf gives -1 and Substring throws.
                string s = altolivello[f].Substring(0, altolivello[f].IndexOf(Comune.eDiLivello.ToLower()) - 1);
                // Parses everything after the marker, leading space included, as the level.
                // int.Parse accepts surrounding whitespace, so "Combattente di livello 8" gives 8.
                int e = int.Parse(altolivello[f].Substring(altolivello[f].IndexOf(Comune.eDiLivello.ToLower()) + Comune.eDiLivello.Length));
                this.lstPNG.Add(altolivello[f]);
                int y = 2;
                // Halving starts from the given level, so the entry added above stays the single
                // top-level character and the copies start at half its level. For example level 8
                // adds 2 at 4, then 4 at 2, then 8 at 1.
                e /= 2;

                while (e > 0) {
                    for (int x = 0; x < y; x++) {
                        this.lstPNG.Add(s + " " + Comune.eDiLivello.ToLower() + " " + e.ToString());
                    }
                    e /= 2;
                    y *= 2;
                }
            }
            if (this.lstPNG.Count < this.Abitanti) {
                // Appends one summary entry: the missing count, a space and the lowered second item
                // of Comune.sAltro, e.g. "260 altri". This happens before the count check
                // below, so the list is never empty past this point when Abitanti is positive.
                this.lstPNG.Add((this.Abitanti - lstPNG.Count).ToString() + " " + Comune.sAltro[1].ToLower());
            }
            if (this.lstPNG.Count < 1) {
                throw new EmptyArrayException();
            }
            // The summary entry above adds a single line, so i is still positive when the list was
            // short, and the 1st-level characters of each missing hundred are added below.
            i = this.Abitanti - this.lstPNG.Count;
            if (i > 0) {
                // i/100 is integer division done before the conversion to double, so d is always a
                // whole number. For example 250 gives 2.0, not 2.5.
                double d = i/100;
                string a = " " + Comune.eDiLivello.ToLower() + " " + 1.ToString();
                // Takes the whole part by splitting the decimal text on the first character of
                // Etichette.cVirgole. This depends on the current culture's decimal separator
                // matching that character. For d = 3, 3*0.5 = 1.5 gives one adept and one
                // aristocrat.
                i = int.Parse((d*0.5).ToString().Split(Etichette.cVirgole[0])[0]);
                for (int f = 0; f < i; f++) {
                    this.lstPNG.Add(Comune.sAdepto[0] + a);
                    this.lstPNG.Add(Comune.sAristocratico[0] + a);
                }
                // Per hundred missing inhabitants: 5 combattenti, 3 esperti, 91 popolani, plus 0.5
                // each of adepti and aristocratici, for 100 in total.
                i = int.Parse((d*5).ToString().Split(Etichette.cVirgole[0])[0]);
                for (int f = 0; f < i; f++) {
                    this.lstPNG.Add(Comune.sCombattente[0] + a);
                }
                i = int.Parse((d*3).ToString().Split(Etichette.cVirgole[0])[0]);
                for (int f = 0; f < i; f++) {
                    this.lstPNG.Add(Comune.sEsperto[0] + a);
                }
                i = int.Parse((d*91).ToString().Split(Etichette.cVirgole[0])[0]);
                for (int f = 0; f < i; f++) {
                    this.lstPNG.Add(Comune.sPopolano[0] + a);
                }
            }
        }

        #region Suggerimenti
        /// <summary>Determina un incontro casuale a seconda del quartiere</summary>
        /// <param name="quartiere">Quartiere dell'incontro</param>
        /// <param name="livgruppo">Livello del gruppo che si imbatte nell'incontro</param>
        /// <param name="famosi">Se il gruppo viene considerato "famoso"</param>
        /// <param name="azione">Se il gruppo compie un'azione specifica coinvolgente nell'incontro</param>
        public string TiraIncontro(Quartiere quartiere = null, int livgruppo = 1, bool? famosi = null, bool? azione = null)
        {
            // The modifier adds the settlement type's base, the district's modifier, +1 per party
            // level band above 5, 10 and 15, +2 if the party is famous, −2 if it is known not to
            // be and is above level 5, and ±2 for an action that is set.
            int m = this.TipoInsediamento.iIncontro;
            if (quartiere != null) {
                m += quartiere.TipoQuartiere.modIncontro;
            }
            if (livgruppo > 5) {
                m++;
                if (livgruppo > 10) {
                    m++;
                    if (livgruppo > 15) {
                        m++;
                    }
                }
            }
            if (famosi != null) {
                if (famosi.Value) {
                    m += 2;
                } else {
                    if (livgruppo > 5) {
                        m -= 2;
                    }
                }
            }

            if (azione != null) {
                if (azione.Value) {
                    m += 2;
                } else {
                    m -= 2;
                }
            }

            int[] j;
            // An encounter happens only if a first d20 plus the modifier exceeds 19. A second roll
            // with the same modifier then picks the row. Results below 1 or above 24 are clamped
            // to the two end entries.
            if (Dado.Tira(out j, 1, 20, m) > 19) {
                int k = Dado.Tira(out j, 1, 20, m);
                if (k < 1) { return "Aggressori"; }
                if (k > 24) { return "Ammiratore"; }
                switch (k)
                {
                    case 1: return "Attaccabrighe";
                    case 2: return "Guardie tracotanti";
                    case 3: return "Borseggiatori";
                    case 4: return "Spettacolo";
                    case 5: return "Oggetto trovato";
                    case 6: return "Bambino smarrito";
                    case 7: return "Cadavere";
                    case 8: return "Animale";
                    case 9: return "Carro senza controllo";
                    // Rows 10 and 11 defer to the district's own list of encounters. Without a
                    // district, they yield no encounter.
                    case 10: case 11:
                        if (quartiere != null)
                        {
                            return quartiere.TipoQuartiere.TiraIncontro();
                        }
                        return "Nessuno";
                    case 12: return "Gara in corso";
                    case 13: return "Duello/Duello magico in corso";
                    case 14: return "Rissa/Scontro in strada/Battaglia tra fazioni in corso";
                    case 15: return "Rapina in corso";
                    case 16: return "Prigioniero in fuga";
                    case 17: return "Mostro";
                    case 18: return "Incendio";
                    case 19: return "Incidente di costruzione";
                    case 20: return "Incantesimo impazzito";
                    case 21: return "Personaggio importante";
                    case 22: return "Scambio d'identità";
                    case 23: return "Guardie in cerca d'aiuto";
                    case 24: return "Offerta di lavoro";
                }
            }
            return "Nessuno";
        }
        #endregion

        #region Load&save

        /// <summary>Carica un nuovo insediamento</summary>
        /// <param name="insediamento">Insediamento serializzato</param>
        /// <exception cref="ArgumentNullException">String.IsNullOrEmpty</exception>
        public static Insediamento Carica(string insediamento)
        {
            if (string.IsNullOrEmpty(insediamento)) {
                throw new ArgumentNullException(nameof(insediamento));
            }

            // Drops carriage returns, so files saved with either Windows or Unix line endings
            // split into the same lines.
            return Carica(insediamento.Replace('\r'.ToString(), string.Empty).Split('\n'));
        }
        /// <summary>Carica un nuovo insediamento</summary>
        /// <param name="insediamento">Insediamento serializzato</param>
        public static Insediamento Carica(string[] insediamento)
        {
            // Line layout: 0 is name, alignment, attribute, inhabitants and guard leader, split by
            // Etichette.cSlash[2]; 1 is the type; 2 is the legality; 3 is the NPCs. Later lines
            // are districts starting with '>' (two lines each) or powers starting with '-'.
            string[] baset = insediamento[0].Split(Etichette.cSlash[2]);
            string[] png = insediamento[3].Split(Etichette.cSlash[2]);

            var quartieri = new List<Quartiere>();
            var poteri = new List<PotereCentrale>();
            int p = insediamento.Length;
            int primario = 0;
            for (int f = 4; f < p; f++) {
                if (string.IsNullOrEmpty(insediamento[f]) == false) {
                    switch (insediamento[f][0]) {
                        case '>':
                            // A '>' on the last line has no second line to pair with, so it is
                            // skipped instead of reading past the end.
                            if (f < (p - 1)) {
                                quartieri.Add(Quartiere.Carica(new string[] { insediamento[f].Substring(1), insediamento[f + 1] }));
                                f++;
                            }
                            break;
                        case '-':
                            insediamento[f] = insediamento[f].Substring(1);
                            // After the '-', a leading digit marks the primary power, followed by
                            // one separator character that is skipped as well. The last digit
                            // found wins.
                            if (int.TryParse(insediamento[f][0].ToString(), out int indice)) {
                                primario = indice;
                                insediamento[f] = insediamento[f].Substring(2);
                            }
                            poteri.Add(PotereCentrale.Carica(insediamento[f]));
                            break;
                        default:
                            break;
                    }
                }
            }
            // Goes through the full constructor. Setters check every field, and a null or invalid
            // field throws instead of being rerolled, except those the constructor fills when they
            // are empty. The constructor rolls an empty attribute and the guard leader anew, so
            // both are set back from the saved text.
            var caricato = new Insediamento(baset[0] , Tipo.Carica(insediamento[1]) , new Allineamento(baset[1]),
                baset[2], poteri.ToArray(), int.Parse(baset[3]), quartieri.ToArray(), Legalita.Carica(insediamento[2]),
                png, primario);
            caricato.Attributo = baset[2];
            caricato.CapoGuardie = baset[4];
            return caricato;
        }
        #endregion

        #region Suggerimenti
        /// <summary>Tira il capo delle guardie</summary>
        public static string TiraCapoGuardie()
        {
            const string bMaresciallo = "Secondo";
            const string eMaresciallo = "Di livello più alto";
            int y = Dado.Tira(out _, 1, 100, 0);
            // A d100 roll: 1–60 gives the highest-level combattente, 61–80 gives the second
            // highest, and 81–100 gives the highest-level guerriero.
            if (y < 61) {
                return Comune.sCombattente[0] + ' ' + eMaresciallo.ToLower();
            } else if (y < 81) {
                return bMaresciallo + ' ' + Comune.sCombattente[0].ToLower() + ' ' + eMaresciallo.ToLower();
            } else {
                return Comune.sGuerriero[0] + ' ' + eMaresciallo.ToLower();
            }
        }
        /// <summary>Tira png da prelevare casualmente</summary>
        public void TiraPNG(bool barbaro = false, bool monaco = false)
        {
            // Passes the field by ref, so iAbitanti grows to the NPC count when more NPCs are
            // rolled than there are inhabitants. This skips the range check in the Abitanti
            // setter.
            this.PNG = this.TipoInsediamento.TiraPNG(ref this.iAbitanti, barbaro, monaco);
        }


        /// <summary>Genera un attributo random</summary>
        public static string TiraAttributo()
        {
            // ValP - Prosperità
            Dado.Tira(out int[] ValP, 2, 100, 0);

            if (ValP[0] < 21)
            {	// prospero da 1-20
                if (ValP[1] < 11)	// 1-10
                {
                    return "Avanzata magicamente";
                } else if (ValP[1] < 21)	// 11-20
                {
                    return "Benedetta";
                } else if (ValP[1] < 31)	// 21-30
                {
                    return "Centro di apprendimento";
                } else if (ValP[1] < 41)	// 31-40
                {
                    return "Centro commerciale";
                } else if (ValP[1] < 51)	// 41-50
                {
                    return "Crescita economica";
                } else if (ValP[1] < 56)	// 51-55
                {
                    return "Destinazione di pellegrinaggi";
                } else if (ValP[1] < 66)	// 56-65
                {
                    return "Meta turistica";
                } else if (ValP[1] < 76)	// 66-75
                {
                    return "Progresso innovativo";
                } else if (ValP[1] < 81)	// 76-80
                {
                    return "Rifugio degli artisti";
                } else if (ValP[1] < 91)	// 81-90
                {
                    return "Roccaforte militare";
                } else		//91-100
                {
                    return "Società cosmopolita";
                }
            } else if (ValP[0] < 81)
            {	//21-80 nella media - niente
                return string.Empty;
            } else
            {	// 81-100 devastato
                if (ValP[1] < 11)	// 1-10
                {
                    return "Carestia";
                } else if (ValP[1] < 21)	// 11-20
                {
                    return "Colpo di stato militare";
                } else if (ValP[1] < 31)	// 21-30
                {
                    return "Depressa economicamente";
                } else if (ValP[1] < 41)	// 31-40
                {
                    return "Devastata da un'epidemia";
                } else if (ValP[1] < 51)	// 41-50
                {
                    return "Devastata dalla guerra";
                } else if (ValP[1] < 56)	// 51-55
                {
                    return "Maledetta";
                } else if (ValP[1] < 66)	// 56-65
                {
                    return "Ondata di crimini";
                } else if (ValP[1] < 76)	// 66-75
                {
                    return "Repressa magicamente";
                } else if (ValP[1] < 81)	// 76-80
                {
                    return "Stagioni inclementi";
                } else if (ValP[1] < 91)	// 81-90
                {
                    return "Tensioni razziali";
                } else		//91-100
                {
                    return "Tensioni religiose";
                }
            }
        }
        /// <summary>Genera un allineamento random</summary>
        /// <exception cref="ArgumentOutOfRangeException"/>
        public static Allineamento TiraAllineamento()
        {
            // A d100 table for the settlement alignment. The first argument of Allineamento is the
            // same in each band as in the comments, so the grouping follows the code, not the
            // abbreviations.
            int rollA = Dado.Tira(out _, 1, 100, 0);
            if (rollA < 21) // dal 1 al 20: CB
            {
                return new Allineamento(true, true);
            } else if (rollA < 29) // 21-28: BN
            {
                return new Allineamento(true, null);
            } else if (rollA < 37) // 29-36: BM
            {
                return new Allineamento(true, false);
            } else if (rollA < 62) // 37-61: LB
            {
                return new Allineamento(null, true);
            } else if (rollA < 68) // 62-67: NN
            {
                return new Allineamento(null, null);
            } else if (rollA < 70) // 68-69: NM
            {
                return new Allineamento(null, false);
            } else if (rollA < 90) // 70-89: CL
            {
                return new Allineamento(false, true);
            } else if (rollA < 96) // 90-95: LN
            {
                return new Allineamento(false, null);
            } // 96-100: CM
            return new Allineamento(false, false);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>Converte l'istanza in una stringa formato DeD125A</summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // This first line is what Carica splits into baset. Its field order must match the
            // indexes 0–3 read there.
            sb.AppendLine(this.Nome + Etichette.cSlash[2] + this.Allineamento.ToString() + Etichette.cSlash[2] + this.Attributo + Etichette.cSlash[2] + this.Abitanti.ToString() + Etichette.cSlash[2] + this.CapoGuardie);
            sb.AppendLine(this.TipoInsediamento.ToString());
            sb.AppendLine(this.modLegalità.ToString());

            // Each access to PNG builds a new array, so this loop copies the whole list once per
            // entry. The result is the same, it only costs more work on large settlements.
            int h = this.PNG.Length;
            for (int f = 0; f < h; f++) {
                sb.Append(this.PNG[f]);
                if (f < (h - 1)) {
                    sb.Append(Etichette.cSlash[2]);
                }
            }
            h = this.PoteriCentrali.Length;
            for (int f = 0; f < h; f++) {
                // Every power is written on its own line with a '-' prefix. Only the primary one
                // gets its index plus a separator, which Carica reads back as a single digit, so
                // only indexes 0–9 survive a round trip.
                sb.AppendLine();
                sb.Append(Etichette.cTrattini[0].ToString());
                if (this.iPoterePrimario == f) {
                    sb.Append(iPoterePrimario.ToString() + Etichette.cSlash[2]);
                }
                sb.Append(this.PoteriCentrali[f].ToString());
            }
            foreach (Quartiere q in this.Quartieri) {
                // Slots past the given districts stay null and are not written.
                if (q == null) {
                    continue;
                }
                sb.AppendLine();
                // Each district line is written with the third character of Etichette.cUguaglianza
                // in front, and Carica looks for '>' to find district lines.
                sb.Append(Etichette.cUguaglianza[2] + q.ToString());
            }
            return sb.ToString();
        }
        /// <summary>Controlla che l'istanza corrente e quella data siano la stessa cosa</summary>
        public override bool Equals(object insediamento)
        {
            if (insediamento != null)
            {
                if (insediamento is Insediamento) {
                    Insediamento i = (Insediamento)insediamento;
                    if (this.Nome == i.Nome) {
                        if (this.TipoInsediamento.Equals(i.TipoInsediamento)) {
                            if (this.Allineamento.Equals(i.Allineamento)) {
                                if (this.Attributo == i.Attributo) {
                                    if (this.CapoGuardie == i.CapoGuardie) {
                                        // Compares numQuartieri, which comes from Abitanti, not
                                        // the actual array lengths. Slots past the filled ones can
                                        // be null, and Equals(null, null) is true.
                                        int r = this.numQuartieri;
                                        if (r == i.numQuartieri) {
                                            for (int f = 0; f < r; f++) {
                                                if (!Equals(this.Quartieri[f], i.Quartieri[f])) {
                                                    return false;
                                                }
                                            }
                                            r = this.PoteriCentrali.Length;
                                            if (r == i.PoteriCentrali.Length) {
                                                for (int f = 0; f < r; f++) {
                                                    if (!Equals(this.PoteriCentrali[f], i.PoteriCentrali[f])) {
                                                        return false;
                                                    }
                                                }
                                                return this.Abitanti == i.Abitanti;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        /// <summary>Legalità dell'insediamento</summary>
        public class Legalita
        {
            #region Equivalenze
            public static string[] sTipoCodicePenale = new string[] { "Antico", "Recente", "Nessuno"};
            public static string[] sTipiImposizioneLegge = new string[] { "Molto forte", "Moderatamente forte", "Debole", "Quasi nessuna" };
            public static string[] sTipiCorruzione = new string[] { "Nessuna", "Quasi nessuna", "1/3", "1/4" };
            public static string[] sTipiStatusSociale = new string[] { "Mai", "Poco solitamente", "Solitamente", "Sempre" };
            #endregion

            #region Variabili
            /// <summary>Status sociale sufficiente: Quasi nessuna</summary>
            private const string sQuasiNessuna = "Quasi nessuna";
            /// <summary>Tipi di alineamento</summary>
            private static readonly Dictionary<string, int> LegalitaAllineamento = new Dictionary<string, int>() {
                {Allineamento.sBene[1], 2}, {Allineamento.sLegge[1], 3}, {Allineamento.sMale[1], -1}, {Allineamento.sCaos[1], -3},
            };
            /// <summary>Codici penali</summary>
            private static readonly Dictionary<string, int> CodiciPenale = new Dictionary<string, int> {
                {sTipoCodicePenale[0], 3}, {sTipoCodicePenale[1], 1}, {sTipoCodicePenale[2], -3},
            };
            /// <summary>Gravità corruzione</summary>
            private static readonly Dictionary<string, int> GravitaCorruzione = new Dictionary<string, int> {
                {sTipiCorruzione[0], 1}, {sTipiCorruzione[1], 0}, {sTipiCorruzione[2], -2}, {sTipiCorruzione[3], -5},
            };
            /// <summary>Forza dell'imposizione di legge</summary>
            private static readonly Dictionary<string, int> ForzaImposizioneLegge = new Dictionary<string, int> {
                { sTipiImposizioneLegge[0], 2}, { sTipiImposizioneLegge[1], 1}, { sTipiImposizioneLegge[2], -2}, { sTipiImposizioneLegge[3], -4},
            };
            /// <summary>Frequenze dello status sociale</summary>
            private static readonly Dictionary<string, int> FrequenzeStatusSociale = new Dictionary<string, int> {
                { sTipiStatusSociale[0], 3}, { sTipiStatusSociale[1], 1}, { sTipiStatusSociale[2], -1}, { sTipiStatusSociale[3], -2},
            };
            #endregion

            #region Proprietà
            /// <summary>Allineamento</summary>
            /// <exception cref="ArgumentNullException">(value == null)</exception>
            public Allineamento Allineamento
            {
                get { return this.aAllineamento.Key; }
                set
                {
                    if (value is null) {
                        throw new ArgumentNullException();
                    }
                    // Elements without a matching key add nothing, so a neutral component adds 0.
                    int i = 0;
                    string[] a = value.Elementi;
                    int p = a.Length;
                    for (int f = 0; f < p; f++) {
                        foreach (KeyValuePair<string, int> kv in LegalitaAllineamento) {
                            if (a[f].ToLower() == kv.Key.ToLower()) {
                                i += kv.Value;
                                break;
                            }
                        }
                    }
                    this.aAllineamento = new KeyValuePair<Allineamento, int>(value, i);
                }
            }
            /// <summary>Numero di colpi di stato andati a buon fine</summary>
            /// <remarks>Se inferiore a -1, viene incrementato a -1</remarks>
            public int ColpiStato
            {
                get { return this.iColpiStato; }
                set
                {
                    // Values below -1 are clamped to -1. In the constructors, -2 and lower mean
                    // "roll it", while -1 is a real table result, which Rango scores as +3.
                    if (value < -1) {
                        value = -1;
                    }
                    this.iColpiStato = value;
                }
            }
            /// <summary>Tipo codice penale</summary>
            /// <exception cref="ArgumentNullException">String.IsNullOrEmpty()</exception>
            /// <exception cref="InvalidException">(!CodiciPenale.HasKey())</exception>
            public string CodicePenale
            {
                get { return this.sCodicePenale.Key; }
                set
                {
                    if (string.IsNullOrEmpty(value)) {
                        throw new ArgumentNullException();
                    }
                    foreach (KeyValuePair<string, int> kv in CodiciPenale) {
                        if (kv.Key.ToLower() == value.Trim().ToLower()) {
                            this.sCodicePenale = kv; return;
                        }
                    }
                    throw new InvalidException(nameof(CodicePenale));
                }
            }
            public string Corruzione
            {
                get { return this.sCorruzione.Key; }
                set
                {
                    if (string.IsNullOrEmpty(value)) {
                        throw new ArgumentNullException();
                    }
                    foreach (KeyValuePair<string, int> kv in GravitaCorruzione) {
                        if (value.Trim().ToLower() == kv.Key.ToLower()) {
                            this.sCorruzione = kv; return;
                        }
                    }
                    throw new InvalidException(nameof(Corruzione));
                }
            }
            /// <summary>Forza dell'imposizione di legge</summary>
            /// <exception cref="ArgumentNullException">String.IsNullOrEmpty()</exception>
            /// <exception cref="InvalidException">(!ForzaImposizioneLegge.HasKey())</exception>
            public string ImposizioneLegge
            {
                get { return this.sImposizioneLegge.Key; }
                set
                {
                    if (string.IsNullOrEmpty(value)) {
                        throw new ArgumentNullException();
                    }
                    foreach (KeyValuePair<string, int> kv in ForzaImposizioneLegge) {
                        if (value.Trim().ToLower() == kv.Key.ToLower()) {
                            this.sImposizioneLegge = kv; return;
                        }
                    }
                    throw new InvalidException(nameof(ImposizioneLegge));
                }
            }
            /// <summary>Status sociale</summary>
            /// <exception cref="ArgumentNullException">String.IsNullOrEmpty()</exception>
            /// <exception cref="InvalidException">(!FrequenzeStatusSociale.HasKey())</exception>
            public string StatusSociale
            {
                get { return this.sStatusSociale.Key; }
                set
                {
                    if (string.IsNullOrEmpty(value)) {
                        throw new ArgumentNullException();
                    }
                    foreach (KeyValuePair<string, int> kv in FrequenzeStatusSociale) {
                        if (value.Trim().ToLower() == kv.Key.ToLower()) {
                            this.sStatusSociale = kv; return;
                        }
                    }
                    throw new InvalidException(nameof(StatusSociale));
                }
            }
            /// <summary>Punteggio legalità dell'insediamento</summary>
            /// <remarks>Imposizione della legge</remarks>
            public int Rango
            {
                get
                {
                    // Rango = iAltro + penal code + coups term + alignment + corruption + social
                    // status + law enforcement. The coups term is −ColpiStato when positive, +1
                    // for 0 and +3 for −1. For example Antico (3), 0 coups (+1), alignment 5,
                    // Nessuna (1), Mai (3) and Molto forte (2) gives 15.
                    int r = this.iAltro+this.sCodicePenale.Value;
                    if (this.ColpiStato > 0) {
                        r -= this.ColpiStato;
                    } else
                    {
                        r++;
                        if (this.ColpiStato < 0) {
                            r += 2;
                        }
                    }
                    return r + this.aAllineamento.Value + this.sCorruzione.Value + this.sStatusSociale.Value + this.sImposizioneLegge.Value;
                }
            }
            #endregion

            #region Variabili
            /// <summary>Allineamento e valore in termini di legalità</summary>
            private KeyValuePair<Allineamento, int> aAllineamento;
            /// <summary>Codice penale e valore in termini di legalità</summary>
            private KeyValuePair<string, int> sCodicePenale;
            /// <summary>Corruzione e valore in termini di legalità</summary>
            private KeyValuePair<string, int> sCorruzione;
            /// <summary>Forza della legge e valore in termini di legalità</summary>
            private KeyValuePair<string, int> sImposizioneLegge;
            /// <summary>Status sociale e valore in termini di legalità</summary>
            private KeyValuePair<string, int> sStatusSociale;
            /// <summary>Modificatore di Rango</summary>
            internal int iAltro = 0;
            private int iColpiStato = 0;
            #endregion

            /// <summary>Crea un oggetto Legalità</summary>
            protected Legalita(string codicepenale = "", string corruzione = "", string statussociale = "", string imposizionelegge = "", int colpidistato = -2, int altro = 0)
            {
                // Empty strings and coups below -1 are rolled on the tables. The alignment is set
                // afterwards by the public constructors or by Carica, so inside this constructor
                // aAllineamento is still the default pair.
                if (string.IsNullOrEmpty(codicepenale)) {
                    codicepenale = TiraCodicePenale();
                }
                if (string.IsNullOrEmpty(corruzione)) {
                    corruzione = TiraCorruzione();
                }
                if (string.IsNullOrEmpty(statussociale)) {
                    statussociale = TiraStatusSociale();
                }
                if (string.IsNullOrEmpty(imposizionelegge)) {
                    imposizionelegge = TiraImposizioneLegge();
                }
                if (colpidistato < -1) {
                    colpidistato = TiraColpiStato();
                }
                this.iAltro = altro;

                // CodicePenale is set before the others, so a bad penal code throws before any of
                // the other fields are checked.
                this.CodicePenale = codicepenale;
                this.ColpiStato = colpidistato;
                this.Corruzione = corruzione;
                this.ImposizioneLegge = imposizionelegge;
                this.StatusSociale = statussociale;
            }
            /// <summary>Crea un oggetto Legalità</summary>
            /// <exception cref="ArgumentNullException">(allineamento == null)</exception>
            public Legalita(ref Allineamento allineamento, string codicepenale = "", string corruzione = "", string statussociale = "", string imposizionelegge = "", int colpidistato = -2, int altro = 0) : this(codicepenale, corruzione, statussociale, imposizionelegge, colpidistato, altro)
            {
                if (allineamento is null) {
                    throw new ArgumentNullException();
                }
                this.Allineamento = allineamento;
            }
            /// <summary>
            /// An integer penal code is treated as the age of the code: below 0 gives none, 0–99
            /// gives recent, and 100 or more gives ancient.
            /// </summary>
            public Legalita(ref Allineamento allineamento, int codicepenale = -1, string corruzione = "", string statussociale = "", string imposizionelegge = "", int colpidistato = -2, int altro = 0) : this(ref allineamento, OttieniTipoCodicePenale(codicepenale), corruzione, statussociale, imposizionelegge, colpidistato, altro)
            {
            }




            /// <summary>Carica una nuova legalità</summary>
            /// <param name="legalita">Legalità da caricare</param>
            /// <exception cref="ArgumentNullException">String.IsNullOrEmpty()</exception>
            /// <exception cref="InvalidException">(!CodiciPenale.HasKey()) || (!ForzaImposizioneLegge.HasKey()) || (!FrequenzeStatusSociale.HasKey())</exception>
            public static Legalita Carica(string legalita)
            {
                if (string.IsNullOrEmpty(legalita)) {
                    throw new ArgumentNullException(nameof(legalita));
                }
                string[] l = legalita.Split(Etichette.cSlash[2]);
                // The stored order is penal code, corruption, enforcement, status, alignment,
                // coups, other. The constructor takes status before enforcement, so indexes 3 and
                // 2 are passed swapped to match.
                var v = new Legalita(l[0], l[1], l[3], l[2], int.Parse(l[5]), int.Parse(l[6]));
                v.Allineamento = new Allineamento(l[4]);
                return v;
            }

            public static string OttieniTipoCodicePenale(int eta)
            {
                if (eta < 0) {
                    return sTipoCodicePenale[2];
                } else if (eta < 100)
                {
                    return sTipoCodicePenale[1];
                } else
                {
                    return sTipoCodicePenale[0];
                }
            }
            /// <summary>Equivale alla tabella 2-21: Determinare il tipo di codice penale nell'insediamento del "Manuale d'ambientazione "il grande regno""</summary>
            public static string TiraCodicePenale()
            {
                int y = Dado.Tira(out _, 1, 10, 0);
                if (y < 5) {
                    return sTipoCodicePenale[0]; //Antico - da 1 a 4
                } else if (y < 8) {
                    return sTipoCodicePenale[1]; //Recente - da 5 a 7
                } else {
                    return sTipoCodicePenale[2]; //nessuno - da 8 a 10
                }
            }
            /// <summary>Equivale alla tabella 2-28: Colpi di stato nell'insdiamento del "Manuale d'ambientazione "il grande regno""</summary>
            public static int TiraColpiStato()
            {
                int x = Dado.Tira(out _, 1, 12, 0);
                if (x < 4) {
                    return -1;
                } else if (x < 10) {
                    return 0;
                } else if (x < 11) {
                    return 1;
                } else if (x < 12) {
                    return 2;
                } else {
                    // A 12 on the d12 gives 3–8 coups.
                    return Dado.Tira(out _, 1, 6, 0) + 2;
                }
            }
            /// <summary>Equivale alla tabella 2-27: Determinare le gravità della corruzione dell'insediamento del "Manuale d'ambientazione "il grande regno""</summary>
            public static string TiraCorruzione()
            {
                int x = Dado.Tira(out _, 1, 12, 0);
                if (x < 3) {
                    return sTipiCorruzione[0]; //Nessuna - da 1 a 2
                } else if (x < 10) {
                    return sTipiCorruzione[1]; //Quasi nessuna - da 3 a 9
                } else if (x < 12) {
                    return sTipiCorruzione[2]; //1/3 - 10 e 11
                } else // 12
                {
                    return sTipiCorruzione[3]; //1/4
                }
            }
            /// <summary>Equivale alla tabella 2-25: Determinare la forza dell'imposizione di legge nell'insediamento a partire dalla tabella 2-15 del "Manuale d'ambientazione "il grande regno""</summary>
            public static string TiraImposizioneLegge()
            {
                int x = Dado.Tira(out _, 1, 12, 0);
                if (x < 4) {
                    return sTipiImposizioneLegge[0]; //Molto forte - da 1 a 3
                } else if (x < 10) {
                    return sTipiImposizioneLegge[1]; //Moderatamente forte - da 4 a 9
                } else if (x < 12) {
                    return sTipiImposizioneLegge[2]; //Debole - 10 e 11
                } else // 12
                {
                    return sTipiImposizioneLegge[3]; //Quasi nessuna
                }
            }
            /// <summary>Equivale alla tabella 2-26: Determinare lo status sociale nell'insediamento a partire dalla tabella 2-18 del "Manuale d'ambientazione "il grande regno""</summary>
            public static string TiraStatusSociale()
            {
                int x = Dado.Tira(out _, 1, 12, 0);
                if (x < 2) {
                    return sTipiStatusSociale[0]; //Mai - 1
                } else if (x < 6) {
                    return sTipiStatusSociale[1]; //Poco solitamente - da 2 a 5
                } else if (x < 11) {
                    return sTipiStatusSociale[2]; //Solitamente - da 6 a 10
                } else // 11 o 12
                {
                    return sTipiStatusSociale[3]; //Sempre
                }
            }
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            /// <summary>Converte l'istanza in una stringa formato DeD125A</summary>
            public override string ToString()
            {
                return this.CodicePenale + Etichette.cSlash[2] + this.Corruzione + Etichette.cSlash[2] + this.ImposizioneLegge + Etichette.cSlash[2] + this.StatusSociale + Etichette.cSlash[2] + this.Allineamento.ToString() + Etichette.cSlash[2] + this.iColpiStato.ToString() + Etichette.cSlash[2] + this.iAltro.ToString();
            }
            /// <summary>Controlla che l'istanza corrente e quella data siano la stessa cosa</summary>
            public override bool Equals(object legalita)
            {
                if (legalita != null)
                {
                    if (legalita.GetType() == typeof(Legalita)) {
                        Legalita l = (Legalita)legalita;
                        if (this.Allineamento.Equals(l.Allineamento)) {
                            if (this.CodicePenale == l.CodicePenale) {
                                if (this.Corruzione == l.Corruzione) {
                                    if (this.ImposizioneLegge == l.ImposizioneLegge) {
                                        if (this.StatusSociale == l.StatusSociale) {
                                            if (this.ColpiStato == l.ColpiStato) {
                                                return this.iAltro == l.iAltro;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }
        }
        /// <summary>Potere centrale</summary>
        public class PotereCentrale
        {
            #region Variabili

            /// <summary>Potere convenzionale</summary>
            private const string eConvenzionale = "Convenzionale";
            /// <summary>Potere inusuale</summary>
            private const string eInusuale = "Inusuale";
            /// <summary>Potere magico</summary>
            private const string eMagico = "Magico";
            /// <summary>Potere mostruoso</summary>
            private const string eMostruoso = "Mostruoso";
            /// <summary>Potere non convenzionale</summary>
            private const string eNonConvenzionale = "Non convenzionale";
            /// <summary>Potere non standard</summary>
            private const string eNonStandard = "Non standard";
            #endregion

            #region Proprietà
            /// <summary>Tipi di poteri centrali</summary>
            public static readonly string[] Tipi = new string[] { eConvenzionale, eNonStandard, eMostruoso, eMagico };

            /// <summary>Allineamento del potere</summary>
            private Allineamento aAllineamento;
            /// <summary>Nome del potere</summary>
            private string sNome;
            /// <summary>Tipo del potere</summary>
            private string sTipo;


            /// <summary>Nome del potere</summary>
            /// <exception cref="ArgumentNullException">String.IsNullOrEmpty()</exception>
            public string Nome
            {
                get { return this.sNome; }
                set
                {
                    if (string.IsNullOrEmpty(value)) {
                        throw new ArgumentNullException();
                    }
                    this.sNome = value;
                }
            }

            /// <summary>Tipo del potere</summary>
            /// <exception cref="ArgumentNullException">String.IsNullOrEmpty()</exception>
            /// <exception cref="InvalidException">Nessun valore corrispondente in Tipi</exception>
            public string Tipo
            {
                get { return this.sTipo; }
                set
                {
                    if (string.IsNullOrEmpty(value)) {
                        throw new ArgumentNullException();
                    }
                    value = value.Trim().ToLower();
                    // "Non convenzionale" and "Inusuale" are saved as Tipi[1] ("Non standard"), so
                    // a saved power never shows those two names.
                    if (value == eNonConvenzionale.ToLower() || value == eInusuale.ToLower()) {
                        value = Tipi[1].ToLower(); //Inusuale - conversione
                    }
                    foreach (string k in Tipi) {
                        if (value == k.ToLower()) {
                            this.sTipo = k; return;
                        }
                    }
                    throw new InvalidException(nameof(Tipo));
                }
            }
            public Allineamento Allineamento
            {
                get{ return this.aAllineamento; }
                set
                {
                    if (value is null) {
                        throw new ArgumentNullException();
                    }
                    this.aAllineamento = value;
                }
            }

            internal ref Allineamento refAllineamento
            {
                // Returns a ref to the field itself. Legalita receives this ref, but it only reads
                // the value once in its setter, so later changes to the power's alignment do not
                // reach an existing Legalita.
                get { return ref this.aAllineamento; }
            }
            #endregion

            /// <summary>Crea un nuovo potere centrale</summary>
            public PotereCentrale(string nome = "", string tipo = "", Allineamento allineamento = null)
            {
                if (string.IsNullOrEmpty(tipo)) {
                    tipo = TiraTipo();
                }
                if (string.IsNullOrEmpty(nome)) {
                    nome = tipo;
                }
                if (allineamento is null) {
                    allineamento = TiraAllineamento(out _);
                }

                this.Nome = nome;
                this.Tipo = tipo;
                this.Allineamento = allineamento;
            }
            /// <summary>Carica una potere centrale</summary>
            /// <param name="poterecentrale">Potere centrale da caricare</param>
            /// <exception cref="ArgumentNullException">String.IsNullOrEmpty()</exception>
            /// <exception cref="InvalidException">Nessun valore corrispondente in Tipi</exception>
            public static PotereCentrale Carica(string poterecentrale)
            {
                if (string.IsNullOrEmpty(poterecentrale)) {
                    throw new ArgumentNullException(nameof(poterecentrale));
                }
                string[] p = poterecentrale.Split(Etichette.cSlash[2]);
                return new PotereCentrale(p[0], p[1], new Allineamento(p[2]));
            }

            #region Suggerimenti
            /// <summary>Tabella 2-31: Tipo del potere centrale nell'insediamento del "Manuale d'ambientazione "il grande regno""</summary>
            public static string TiraTipo(int modificatore = 0)
            {
                int ValP = Dado.Tira(out _, 1, 20, 0) + modificatore;
                if (ValP < 14)
                {	// 1-13 convenzionale
                    // A 1–13 on the d20 still has a 5% chance of a monstrous power.
                    if (Dado.Tira(out _, 1, 100, 0) < 6) {
                        return Tipi[2]; // mostruoso
                    }
                    return Tipi[0];	// convenzionale
                } else if (ValP < 19)
                {
                    return Tipi[1]; // non convenzionale
                }
                return Tipi[3]; // magico
            }
            /// <summary>Equivale alla tabella 2-32: Determinare l'allineamento del potere centrale nell'insediamento del "Manuale d'ambientazione "il grande regno""</summary>
            /// <exception cref="ArgumentOutOfRangeException"/>
            public static Allineamento TiraAllineamento(out int legalità)
            {
                int rollA = Dado.Tira(out _, 1, 100, 0);
                // The legality score follows the table. Bands without their own assignment keep
                // the default of 2.
                legalità = 2;
                if (rollA < 36) // dal 1 al 35: CB
                {
                    legalità = 5;
                    return new Allineamento(true, true);
                } else if (rollA < 40) // 36-39: BN
                {
                    return new Allineamento(true, null);
                } else if (rollA < 42) // 40-41: BM
                {
                    legalità = -1;
                    return new Allineamento(true, false);
                } else if (rollA < 62) // 42-61: LB
                {
                    legalità = 3;
                    return new Allineamento(null, true);
                } else if (rollA < 64) // 62-63: NN
                {
                    legalità = 0;
                    return new Allineamento(null, null);
                } else if (rollA == 64) // 64: NM
                {
                    legalità = -3;
                    return new Allineamento(null, false);
                } else if (rollA < 91) // 65-90: CL
                {
                    return new Allineamento(false, true);
                } else if (rollA < 99) // 91-98: LN  
                {
                    legalità = -1;
                    return new Allineamento(false, null);
                }
                // 99-100: CM
                legalità = -4;
                return new Allineamento(false, false);
            }
            #endregion
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            /// <summary>Converte l'istanza in una stringa formato DeD125A</summary>
            public override string ToString()
            {
                return this.Nome + Etichette.cSlash[2] + this.Tipo + Etichette.cSlash[2] + this.Allineamento.ToString();
            }
            /// <summary>Controlla che l'istanza corrente e quella data siano la stessa cosa</summary>
            public override bool Equals(object potere)
            {
                if (potere != null) {
                    if (potere is PotereCentrale) {
                        PotereCentrale p = (PotereCentrale)potere;
                        if (this.Nome == p.Nome) {
                            if (this.Tipo == p.Tipo) {
                                if (this.Allineamento.Equals(p.Allineamento)) {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
        }


        /// <summary>Classe quartiere di DeD 3.5</summary>
        public class Quartiere
        {
            #region Variabili
            /// <summary>Prosperità dell'insediamento</summary>
            public static readonly string[] TipiProsperita = new string[] { "Devastato", "In difficoltà", "Nella media", "Prospero", "Fiorente" };
            /// <summary>Insediamento alla quale appartiene il quartiere se inserito all'interno di un insediamento, altrimenti null</summary>
            internal Insediamento iInsediamento = null;

            /// <summary>Nome del quartiere</summary>
            private string sNome;
            /// <summary>Tipo del quartiere</summary>
            private Tipo tTipo;
            /// <summary>Prosperità del quartiere</summary>
            private string sProsperita;
            #endregion

            #region Proprietà
            /// <summary>Nome del quartiere</summary>
            /// <exception cref="ArgumentNullException">String.IsNullOrEmpty()</exception>
            public string Nome {
                get { return this.sNome; }
                set {
                    if (string.IsNullOrEmpty(value)) {
                        throw new ArgumentNullException();
                    }
                    this.sNome = value;
                }
            }
            /// <summary>Tipo del quartiere</summary>
            /// <exception cref="ArgumentNullException">(value == null)</exception>
            public Tipo TipoQuartiere {
                get { return this.tTipo; }
                set {
                    if (value == null) {
                        throw new ArgumentNullException();
                    }
                    this.tTipo = value;
                }
            }
            /// <summary>Prosperità del quartiere</summary>
            /// <exception cref="ArgumentNullException">String.IsNullOrEmpty()</exception>
            public string Prosperita {
                get { return this.sProsperita; }
                set {
                    if (string.IsNullOrEmpty(value)) {
                        throw new ArgumentNullException();
                    }
                    this.sProsperita = value;
                }
            }
            #endregion
            /// <summary>Inizializza una nuova istanza della classe Quartiere non inserita all'interno di un insediamento</summary>
            public Quartiere(string nome = "", Tipo tipo = null, string prosperita = "") {
                if (tipo == null) {
                    tipo = Tipo.TiraTipo();
                }
                if (string.IsNullOrEmpty(prosperita)) {
                    prosperita = TiraProsperita();
                }
                if (string.IsNullOrEmpty(nome)) {
                    nome = tipo.Nome;
                }
                this.Nome = nome;
                this.TipoQuartiere = tipo;
                this.Prosperita = prosperita;
            }
            /// <summary>Inizializza una nuova istanza della classe Quartiere inserendola all'interno di un insediamento</summary>
            /// <exception cref="ArgumentNullException">(insediamento == null)</exception>
            public Quartiere(ref Insediamento insediamento, string nome = "", Tipo tipo = null, string prosperita = "") : this(nome, tipo, prosperita) {
                if (insediamento == null) {
                    throw new ArgumentNullException(nameof(insediamento));
                }
                this.iInsediamento = insediamento;
            }
            /// <summary>
            /// Carica un quartiere da una stringa
            /// </summary>
            /// <param name="quartiere">Quartiere serializzato</param>
            public static Quartiere Carica(string quartiere)
            {
                if (string.IsNullOrEmpty(quartiere)) {
                    throw new ArgumentNullException(nameof(quartiere));
                }
                // Drops carriage returns so that either line ending splits the same way.
                return Carica(quartiere.Replace('\r'.ToString(), string.Empty).Split('\n'));
            }
            /// <summary>
            /// Carica un quartiere da una stringa
            /// </summary>
            /// <param name="quartiere">Quartiere serializzato</param>
            /// <exception cref="EmptyArrayException">Variabile quartiere contenente un array vuoto</exception>
            public static Quartiere Carica(string[] quartiere)
            {
                if (quartiere.IsNullOrEmpty()) {
                    throw new EmptyArrayException(nameof(quartiere));
                }
                string[] base_ = quartiere[0].Split(Etichette.cSlash[2]);
                // The first line holds name, prosperity, then the type's name and modifier. It is
                // rewritten in place to only the last two fields, which changes the caller's
                // array, so Tipo.Carica can read it as its own first line.
                quartiere[0] = base_[2] + Etichette.cSlash[2] + base_[3];
                return new Quartiere(base_[0], Tipo.Carica(quartiere), base_[1]);
            }
            #region Suggerimenti
            /// <summary>
            /// Tabella 2-22: Determinare la prosperità del quartiere dell'insediamento del "Manuale d'ambientazione "il grande regno""
            /// </summary>
            public static string TiraProsperita()
            {
                int roll = Dado.Tira(out _, 1, 10, 0);
                if (roll == 1) {
                    return TipiProsperita[0]; //devastata
                } else if (roll < 4)	//da 2 a 3
                {
                    return TipiProsperita[1]; //in difficoltà
                } else if (roll < 8)	//4 a 7
                {
                    return TipiProsperita[2]; //nella media
                } else if (roll < 10)	//8 e 9
                {
                    return TipiProsperita[3]; //prospera
                } else // 10
                {
                    return TipiProsperita[4]; //fiorente
                }
            }
            #endregion
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            /// <summary>Converte l'istanza in una stringa formato DeD125A</summary>
            public override string ToString()
            {
                return this.Nome + Etichette.cSlash[2] + this.Prosperita + Etichette.cSlash[2] + this.TipoQuartiere.ToString();
            }
            /// <summary>Controlla che l'istanza corrente e quella data siano la stessa cosa</summary>
            public override bool Equals(object quartiere)
            {
                if (quartiere != null) {
                    if (quartiere is Quartiere) {
                        Quartiere q = (Quartiere)quartiere;
                        if (this.Nome == q.Nome) {
                            if (this.TipoQuartiere.Equals(q.TipoQuartiere)) {
                                return this.Prosperita == q.Prosperita;
                            }
                        }
                    }
                }
                return false;
            }

            /// <summary>Tipo di quartiere</summary>
            public class Tipo
            {
                #region Suggerimenti
                /// <summary>
                /// The second value of each entry is the modIncontro added to the settlement's
                /// encounter roll. The encounter names are free text and are not checked against
                /// the settlement's table in TiraIncontro.
                /// </summary>
                public static Tipo[] Tipi { get; } = new Tipo[] {
                    new Tipo("Quartiere arcano", new string[] {"Duello/duello magico in corso", "Incantesimo impazzito", "Personaggio importante"}, 1),
                    new Tipo("Quartiere degli artigiani", new string[] {"Carro rovesciato/senza controllo", "Gara in corso", "Guardie tracotanti", "Incidente di costruzione", "Offerta di lavoro", "Oggetto trovato", "Rapina in corso", }, 0),
                    new Tipo("Quartiere dei ladri", new string[] { "Aggressori", "Animale", "Attaccabrighe", "Borseggiatori", "Cadavere", "Carro rovesciato/senza controllo", "Duello/duello magico in corso", "Gara in corso", "Guardie tracotanti", "Incantesimo impazzito", "Mostro", "Offerta di lavoro", "Oggetto trovato", "Prigioniero in fuga", "Rapina in corso", "Rissa/Scontro in strada/Battaglia tra fazioni in corso", "Scambio d'identità" }, 2),
                    new Tipo("Quartiere dei mercanti", new string[] { "Aggressori", "Animale", "Attaccabrighe", "Bambino smarrito", "Borseggiatori", "Guardie in cerca d'aiuto", "Incantesimo impazzito", "Incendio", "Offerta di lavoro", "Oggetto trovato", "Rapina in corso", "Spettacolo" }, 1),
                    new Tipo("Quartiere militare", new string[] { "Ammiratore", "Duello/Duello magico in corso", "Guardie in cerca d'aiuto", "Guardie tracotanti", "Incidente di costruzione", "Offerta di lavoro", "Prigionero in fuga", "Spettacolo" }, 1),
                    new Tipo("Quartiere nobiliare", new string[] { "Attaccabrighe", "Borseggiatori", "Gara in corso", "Guardie tracotanti", "Incantesimo impazzito", "Mostro", "Offerta di lavoro", "Oggetto trovato", "Personaggio importante", "Rapina in corso", "Scambio d'identità", "Spettacolo" }, -1),
                    new Tipo("Quartiere razziale", new string[] { "Aggressori", "Attaccabrighe", "Gara in corso", "Guardie tracotanti", "Rissa/Scontro in strada/Battaglia tra fazioni in corso", "Scambio d'identità", "Spettacolo" }, 1),
                    new Tipo("Quartiere degli stranieri", new string[] { "Aggressori", "Attaccabrighe", "Gara in corso", "Guardie tracotanti", "Rissa/Scontro in strada/Battaglia tra fazioni in corso", "Scambio d'identità", "Spettacolo" }, 1),
                    new Tipo("Quartiere dei templi", new string[] { "Aggressori", "Ammiratori", "Bambino smarrito", "Gara in corso", "Guardie tracotante", "Incantesimo impazzito", "Offerta di lavoro", "Personaggio importante", "Rissa/Scontro in strada/Battaglia tra fazioni in corso", "Scambio d'identità", "Spettacolo" }, -1),
                    new Tipo("Quartiere universitario", new string[] { "Ammiratore", "Bambino smarrito", "Borseggiatori", "Gara in corso", "Incantesimo impazzito", "Offerta di lavoro", "Oggetto trovato", "Personaggio importante", "Scambio d'identità", "Spettacolo"}, -1),
                };

                /// <summary>Nome del tipo di quartiere</summary>
                private string sNome;

                /// <summary>Nome del tipo di quartiere</summary>
                /// <exception cref="ArgumentNullException">String.IsNullOrEmpty()</exception>
                public string Nome
                {
                    get { return this.sNome; }
                    set
                    {
                        if (string.IsNullOrEmpty(value)) {
                            throw new ArgumentNullException();
                        }
                        this.sNome = value;
                    }
                }
                /// <summary>Modificatore del tiro per determinare l'incontro casuale</summary>
                public int modIncontro { get; private set; }
                /// <summary>Array di incontri casuali possibili nel quartiere</summary>
                public string[] Incontri
                {
                    get { return this.lstIncontri.ToArray(); }
                    set
                    {
                        // null turns into an empty list, and empty entries are skipped, so the
                        // list never holds null or "".
                        if (value == null) {
                            value = new string[0];
                        }
                        this.lstIncontri.Clear();
                        foreach (string k in value) {
                            if (string.IsNullOrEmpty(k) == false) {
                                this.lstIncontri.Add(k);
                            }
                        }
                    }
                }

                private List<string> lstIncontri { get; } = new List<string>();
                #endregion

                /// <summary>Inizializza una nuova istanza della classe Quartiere.Tipo</summary>
                public Tipo(string nome, string[] incontri = null, int modificatore = 0)
                {
                    this.Nome = nome;
                    this.modIncontro = modificatore;
                    this.Incontri = incontri;
                }
                #region Suggerimenti
                /// <summary>
                /// Tira l'incontro casuale nel quartiere
                /// </summary>
                public string TiraIncontro()
                {
                    // Draws one of 1..Length and takes 1 off, so every index can come up.
                    return this.Incontri[Dado.Tira(out _, 1, this.Incontri.Length, -1)];
                }
                #endregion

                /// <summary>
                /// Carica un tipo di quartiere
                /// </summary>
                /// <param name="tipo">Tipo serializzato</param>
                /// <exception cref="ArgumentNullException">String.IsNullOrEmpty</exception>
                /// <exception cref="EmptyArrayException">Variabile tipo contenente un array vuoto</exception>
                public static Tipo Carica(string tipo)
                {
                    if (string.IsNullOrEmpty(tipo)) {
                        throw new ArgumentNullException(nameof(tipo));
                    }
                    return Carica(tipo.Replace('\r'.ToString(), string.Empty).Split('\n'));
                }
                /// <summary>
                /// Carica un tipo di quartiere
                /// </summary>
                /// <param name="tipo">Tipo serializzato</param>
                /// <exception cref="EmptyArrayException">Variabile tipo contenente un array vuoto</exception>
                public static Tipo Carica(string[] tipo)
                {
                    if (tipo.IsNullOrEmpty()) {
                        throw new EmptyArrayException(nameof(tipo));
                    }
                    string[] b = tipo[0].Split(Etichette.cSlash[2]);

                    return new Tipo(b[0], tipo[1].Split(Etichette.cSlash[2]), int.Parse(b[1]));
                }

                /// <summary>Quartieri standard</summary>
                /// <exception cref="ArgumentNullException">String.IsNullOrEmpty()</exception>
                /// <exception cref="NotInsideException">(tipo non è nella lista Tipi)</exception>
                public static Tipo getQuartiereStandard(string tipo)
                {
                    if (string.IsNullOrEmpty(tipo)) {
                        throw new ArgumentNullException(nameof(tipo));
                    }
                    // Adds the "Quartiere " prefix when it is missing, so "arcano" finds
                    // "Quartiere arcano". The final match is case-sensitive.
                    if (tipo.ToLower().Contains("Quartiere".ToLower()) == false ) {
                        tipo = "Quartiere " + tipo;
                    }
                    foreach (Tipo q in Tipi) {
                        if (tipo == q.Nome) {
                            return q;
                        }
                    }
                    throw new NotInsideException(nameof(Tipi), nameof(tipo));
                }

                /// <summary>Tira un tipo random di quartiere</summary>
                public static Tipo TiraTipo()
                {
                    int y = Dado.Tira(out _, 1, 100, 0);
                    if (y < 11) {
                        return Tipi[0]; // arcano - da 1 a 10
                    } else if (y < 21) {
                        return Tipi[1]; // artigiani - da 11 a 20
                    } else if (y < 31) {
                        return Tipi[2]; // ladri - da 21 a 30
                    } else if (y < 41) {
                        return Tipi[3]; // mercanti - da 31 a 40
                    } else if (y < 51) {
                        return Tipi[4]; // militare - da 41 a 50
                    } else if (y < 61) {
                        return Tipi[5]; // nobiliare - da 51 a 60
                    } else if (y < 71) {
                        return Tipi[6]; // razziale - da 61 a 70
                    } else if (y < 81) {
                        return Tipi[7]; // stranieri - da 71 a 80
                    } else if (y < 91) {
                        return Tipi[8]; // templi - da 81 a 90
                    }
                    return Tipi[9]; // universitario - da 91 a 100
                }

                public override int GetHashCode()
                {
                    return base.GetHashCode();
                }
                /// <summary>Converte l'istanza in una stringa formato DeD125A</summary>
                public override string ToString()
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(this.Nome + Etichette.cSlash[2] + this.modIncontro);
                    int h = this.Incontri.Length;
                    for (int f = 0; f < h; f++) {
                        sb.Append(this.lstIncontri[f]);
                        if (f < (h - 1)) {
                            sb.Append(Etichette.cSlash[2]);
                        }
                    }
                    return sb.ToString();
                }
                /// <summary>Controlla che l'istanza corrente e quella data siano la stessa cosa</summary>
                public override bool Equals(object tipo)
                {
                    if (tipo != null) {
                        if (tipo is Tipo) {
                            Tipo t = (Tipo)tipo;
                            if (this.Nome == t.Nome) {
                                if (this.modIncontro == t.modIncontro) {
                                    int h = this.Incontri.Length;
                                    if (h == t.Incontri.Length) {
                                        for (int f = 0; f < h; f++) {
                                            if (this.Incontri[f] != t.Incontri[f]) {
                                                return false;
                                            }
                                        }
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    return false;
                }
            }
        }


        /// <summary>Tipo insediamento di DeD 3.5</summary>
        public class Tipo
        {
            #region Suggerimenti
            public static Tipo[] Tipi
            {
                get
                {
                    // Builds new instances on every access. Callers that keep the result get their
                    // own copies, and every lookup in setLimite or TiraPNG builds all eight
                    // entries again. The last argument sets the number of powers; none passes
                    // incontri, so iIncontro is 0 for each.
                    return new Tipo[] {
                            new Tipo("Piccolo insediamento",  20,    80,     -3, new LimiteMonete(40),      1, -1, 1),
                            new Tipo("Borgo",                 81,    400,    -2, new LimiteMonete(100),     1, 0, 1),
                            new Tipo("Villaggio",             401,   900,    -1, new LimiteMonete(200),     1, 1, 1),
                            new Tipo("Piccolo paese",         901,   2000,   0,  new LimiteMonete(800),     1, 2, 1),
                            new Tipo("Grande paese",          2001,  5000,   1,  new LimiteMonete(3000),    1, 3, 1),
                            new Tipo("Piccola città",         5001,  12000,  2,  new LimiteMonete(6000, 1500, 15000),     2, 4, 2),
                            new Tipo("Grande città",          12001, 25000,  3,  new LimiteMonete(16000, 4000, 40000),     3, 5, 3),
                            new Tipo("Metropoli",             25001, 0,      4,  new LimiteMonete(40000, 10000, 100000),     4, 6, 4)};
                }
            }
            #endregion

            #region Variabili
            /// <summary>Nome del tipo di insediamento</summary>
            private string sNome;
            /// <summary>Limite monetario d'acquisto dell'insediamento</summary>
            private LimiteMonete lLimite;

            /// <summary>Incontro associato al tipo di insediamento</summary>
            internal int iIncontro = 0;
            #endregion

            #region Proprietà

            /// <summary>Nome del tipo di insediamento</summary>
            /// <exception cref="ArgumentNullException">String.IsNullOrEmpty()</exception> 
            public string Nome
            {
                get { return this.sNome; }
                set
                {
                    if (string.IsNullOrEmpty(value)) {
                        throw new ArgumentNullException();
                    }
                    this.sNome = value.Trim();
                }
            }
            /// <summary>Limite economico data dal tipo di insediamento</summary>
            /// <remarks>
            /// Aggiorna il limite monete dell'insediamento a seconda della sua grandezza
            /// </remarks>
            /// <exception cref="ArgumentNullException">(value == null)</exception> 
            public LimiteMonete LimiteEconomico
            {
                get { return this.lLimite; }
                set
                {
                    if (value == null) {
                        throw new ArgumentNullException();
                    }
                    this.lLimite = value;
                }
            }
            private int[] vNumeroAbitanti { get; } = new int[2];

            /// <summary>Minimo numero di abitanti possibili</summary>
            /// <exception cref="ArgumentOutOfRangeException">Value minore di 0</exception>
            /// <exception cref="MoreThisThatException">Value maggiore del corrispettivo MaxAbitanti, se questo ha un valore corretto</exception>
            public int MinAbitanti
            {
                get { return this.vNumeroAbitanti[0]; }
                set
                {
                    if (value < 0) {
                        throw new ArgumentOutOfRangeException();
                    }
                    // A zero maximum means no upper bound, so the check is skipped. The
                    // constructor sets Min before Max for this reason, since Max is still 0 at
                    // that point.
                    if (this.MaxAbitanti != 0) {
                        if (value > this.MaxAbitanti) {
                            throw new MoreThisThatException(nameof(MinAbitanti), nameof(MaxAbitanti));
                        }
                    }
                    this.vNumeroAbitanti[0] = value;
                }
            }
            /// <summary>Massimo numero di abitanti possibili</summary>
            /// <exception cref="ArgumentOutOfRangeException">Value minore di 0</exception>
            /// <exception cref="MoreThisThatException">Value minore del corrispettivo MinAbitanti, se questo ha un valore corretto</exception>
            /// <remarks>0 indica nessun limite massimo</remarks>
            public int MaxAbitanti
            {
                get { return this.vNumeroAbitanti[1]; }
                set
                {
                    if (value < 0) {
                        throw new ArgumentOutOfRangeException();
                    }
                    if (value != 0) {
                        if (value < this.MinAbitanti) {
                            throw new MoreThisThatException(nameof(MinAbitanti), nameof(MaxAbitanti));
                        }
                    }
                    this.vNumeroAbitanti[1] = value;
                }
            }

            /// <summary>Quantità di creature di livello alto dell'insediamento</summary>
            public int numPNGAltoLiv
            {
                get { return this.vPNGLVAlto[1]; }
                set
                {
                    if (value < 1) {
                        value = 1;
                    }
                    this.vPNGLVAlto[1] = value;
                }
            }
            /// <summary>Valore da sommare al tiro per ottenere il livello dei png</summary>
            public int modPNGAltoLiv
            {
                get { return this.vPNGLVAlto[0]; }
                set
                {
                    this.vPNGLVAlto[0] = value;
                }
            }
            private int[] vPNGLVAlto { get; } = new int[2];

            /// <summary>Si riferisce alla percentuale di probabilità che la città sia governata da qualcuno di esterno all'insediamento piuttosto che da un abitante del luogo, ed è arrotondata al più vicino 10%.</summary>
            /// <remarks>
            /// Per le città governate da un abitante del luogo le seguenti categorie identificano il livello del personaggio del governatore
            /// N negativo - Da 1 a 3 livelli inferiori rispetto a quelli minimi standard
            /// N - Livelli minimi standard
            /// P - Un personaggio entro il primo e il quarto livello superiori a quelli minimi standard
            /// * - L'insediamento è di alta magia (+12/+13) e il personaggio è un personaggio di alto livello.
            /// </remarks>
            public int ModPotereCentrale
            {
                get { return this.vPotereCentrale[0]; }
                set
                {
                    this.vPotereCentrale[0] = value;
                }
            }
            /// <summary>Numero di poteri centrali dell'insediamento</summary>
            /// <exception cref="ArgumentNullException">(value &lt; 1)</exception>
            public int NumPotereCentrale
            {
                get { return this.vPotereCentrale[1]; }
                set
                {
                    if (value < 1) {
                        throw new ArgumentNullException();
                    }
                    this.vPotereCentrale[1] = value;
                }
            }
            /// <summary>
            /// Starts at 1 powers, so NumPotereCentrale is never below 1 even before it is set.
            /// </summary>
            private int[] vPotereCentrale { get; } = new int[] { 0, 1 };
            #endregion

            #region Suggerimenti
            /// <summary>Crea una nuova istanza della classe Insediamento.Tipo</summary>
            public Tipo(string nome, int minabitanti = 0, int maxabitanti = 0, int livpng = 0, LimiteMonete limite = null, int numpng = 1, int modpoterecentrale = 0, int numpoterecentrale = 1, int incontri = 0)
            {
                // Clamped before the setter, which would throw on values below 1.
                if (numpoterecentrale < 1) {
                    numpoterecentrale = 1;
                }

                this.Nome = nome;
                this.MinAbitanti = minabitanti;
                this.MaxAbitanti = maxabitanti;
                this.numPNGAltoLiv = numpng;
                this.modPNGAltoLiv = livpng;
                // A null limit is looked up by name among the standard types. Any name that is not
                // standard throws ArgumentNullException here.
                this.setLimite(limite);
                this.ModPotereCentrale = modpoterecentrale;
                this.NumPotereCentrale = numpoterecentrale;
                this.iIncontro = incontri;
            }

            /// <summary>Imposta il limite monetario dell'insediamento</summary>
            /// <param name="limite">Limite monete: null per caricare quello standard</param>
            public void setLimite(LimiteMonete limite = null)
            {
                if (limite == null) {
                    int j = Tipi.Length;
                    for (int f = 0; f < j; f++) {
                        if (this.Nome.Trim().ToLower() == Tipi[f].Nome.ToLower()) {
                            this.LimiteEconomico = Tipi[f].LimiteEconomico;
                            return;
                        }
                    }
                    throw new ArgumentNullException();
                }
                this.LimiteEconomico = limite;
            }
            /// <summary>Tira i poteri centrali</summary>
            public PotereCentrale[] TiraPoteriCentrali()
            {
                var potcent = new List<PotereCentrale>();
                int c = this.NumPotereCentrale;
                for (int f = 0; f < c; f++) {
                    potcent.Add(new PotereCentrale());
                }
                return potcent.ToArray();
            }

            /// <summary>Restituisce la lista di png, di una determinata classe e di un determinato livello, fino ad arrivare agli iniziali</summary>
            /// <remarks>Es. Combattente di livello 8, restituisce: 1 combattente di livello 8, 2 di livello 4, 4 di livello 2 e 8 di livello 1</remarks>
            ///<exception cref="ArgumentNullException">String.IsNullOrEmpty</exception>
            public static string[] PNGClasse(string classe, int livello)
            {
                if (string.IsNullOrEmpty(classe)) {
                    throw new ArgumentNullException(nameof(classe));
                }
                var png = new List<string>();
                int numero = 1;
                const string s = " ";
                // The level is halved and the count doubled until the level reaches 0. Level 8
                // gives 1+2+4+8 = 15 entries, level 5 gives 1 at 5, 2 at 2 and 4 at 1.
                while (livello > 0) {
                    for (int f = 0; f < numero; f++) {
                        png.Add(classe + s + Comune.eDiLivello.ToLower() + s + livello.ToString());
                    }
                    livello /= 2;
                    numero *= 2;
                }
                return png.ToArray();
            }

            /// <summary>Tira il numero di abitanti random</summary>
            public int TiraAbitanti()
            {
                if (this.MaxAbitanti > 0) {
                    // The draw starts at 1, so the result lies in Min+1..Max, never Min. With no
                    // upper bound, the result lies in Min+1..2·Min. A Metropoli gives 25002–50002.
                    return Dado.Tira(out _, 1, this.MaxAbitanti-this.MinAbitanti, 0) + this.MinAbitanti;
                }
                return Dado.Tira(out _, 1, this.MinAbitanti, 0) + this.MinAbitanti;
            }
            /// <summary>Tira png da prelevare casualmente</summary>
            public string[] TiraPNG(bool barbaro = false, bool monaco = false)
            {
                var png = new List<string>();
                int q = this.numPNGAltoLiv;
                for (int f = 0; f < q; f++) {
                    string[] tipopg = PNGClasse(Comune.sAdepto[0], Dado.Tira(out _, 1, 6, 0) + this.modPNGAltoLiv);
                    int d = tipopg.Length;
                    for (int g = 0; g < d; g++) {
                        png.Add(tipopg[g]);
                    }
                    tipopg = PNGClasse(Comune.sAristocratico[0], Dado.Tira(out _, 1, 4, 0) + this.modPNGAltoLiv);
                    d = tipopg.Length;
                    for (int g = 0; g < d; g++) {
                        png.Add(tipopg[g]);
                    }
                    int c = 4;
                    if (barbaro) {
                        c = 8;
                    }
                    tipopg = PNGClasse(Comune.sBarbaro[0], Dado.Tira(out _, 1, c, 0) + this.modPNGAltoLiv);
                    d = tipopg.Length;
                    for (int g = 0; g < d; g++) {
                        png.Add(tipopg[g]);
                    }
                    tipopg = PNGClasse(Comune.sBardo[0], Dado.Tira(out _, 1, 6, 0) + this.modPNGAltoLiv);
                    d = tipopg.Length;
                    for (int g = 0; g < d; g++) {
                        png.Add(tipopg[g]);
                    }
                    tipopg = PNGClasse(Zalmevo.GDR.DeD.Comune.sChierico[0], Dado.Tira(out _, 1, 6, 0) + this.modPNGAltoLiv);
                    d = tipopg.Length;
                    for (int g = 0; g < d; g++) {
                        png.Add(tipopg[g]);
                    }
                    tipopg = PNGClasse(Comune.sCombattente[0], Dado.Tira(out _, 2, 4, 0) + this.modPNGAltoLiv);
                    d = tipopg.Length;
                    for (int g = 0; g < d; g++) {
                        png.Add(tipopg[g]);
                    }
                    c = 0;
                    // Only the two smallest types have a 5% chance to raise the druid and ranger
                    // levels by 10.
                    if ((this.Nome.Trim().ToLower() == Tipi[0].Nome.ToLower()) || (this.Nome.Trim().ToLower() == Tipi[1].Nome.ToLower())) {
                        if (Dado.Tira(out _, 1, 100, 0) < 6)
                        {
                            c += 10;
                        }
                    }
                    tipopg = PNGClasse(Comune.sDruido[0], Dado.Tira(out _, 1, 6, 0) + this.modPNGAltoLiv + c);
                    d = tipopg.Length;
                    for (int g = 0; g < d; g++) {
                        png.Add(tipopg[g]);
                    }
                    tipopg = PNGClasse(Comune.sRanger[0], Dado.Tira(out _, 1, 3, 0) + this.modPNGAltoLiv + c);
                    d = tipopg.Length;
                    for (int g = 0; g < d; g++) {
                        png.Add(tipopg[g]);
                    }
                    tipopg = PNGClasse(Comune.sEsperto[0], Dado.Tira(out _, 3, 4, 0) + this.modPNGAltoLiv);
                    d = tipopg.Length;
                    for (int g = 0; g < d; g++) {
                        png.Add(tipopg[g]);
                    }
                    tipopg = PNGClasse(Zalmevo.GDR.DeD.Comune.sGuerriero[0], Dado.Tira(out _, 1, 8, 0) + this.modPNGAltoLiv);
                    d = tipopg.Length;
                    for (int g = 0; g < d; g++) {
                        png.Add(tipopg[g]);
                    }
                    tipopg = PNGClasse(Zalmevo.GDR.DeD.Comune.sLadro[0], Dado.Tira(out _, 1, 8, 0) + this.modPNGAltoLiv);
                    d = tipopg.Length;
                    for (int g = 0; g < d; g++) {
                        png.Add(tipopg[g]);
                    }
                    tipopg = PNGClasse(Zalmevo.GDR.DeD.Comune.sMago[0], Dado.Tira(out _, 1, 4, 0) + this.modPNGAltoLiv);
                    d = tipopg.Length;
                    for (int g = 0; g < d; g++) {
                        png.Add(tipopg[g]);
                    }
                    c = 4;
                    if (monaco) {
                        c = 8;
                    }
                    tipopg = PNGClasse(Comune.sMonaco[0], Dado.Tira(out _, 1, c, 0) + this.modPNGAltoLiv);
                    d = tipopg.Length;
                    for (int g = 0; g < d; g++) {
                        png.Add(tipopg[g]);
                    }
                    tipopg = PNGClasse(Comune.sPaladino[0], Dado.Tira(out _, 1, 3, 0) + this.modPNGAltoLiv);
                    d = tipopg.Length;
                    for (int g = 0; g < d; g++) {
                        png.Add(tipopg[g]);
                    }
                    tipopg = PNGClasse(Comune.sPopolano[0], Dado.Tira(out _, 4, 4, 0) + this.modPNGAltoLiv);
                    d = tipopg.Length;
                    for (int g = 0; g < d; g++) {
                        png.Add(tipopg[g]);
                    }
                    tipopg = PNGClasse(Comune.sStregone[0], Dado.Tira(out _, 1, 4, 0) + this.modPNGAltoLiv);
                    d = tipopg.Length;
                    for (int g = 0; g < d; g++) {
                        png.Add(tipopg[g]);
                    }
                }
                return png.ToArray();
            }
            /// <summary>Tira png da prelevare casualmente</summary>
            /// <param name="abitanti">Numero di abitanti dell'insediamento, può cambiare nel caso ci siano più png di abitanti</param>
            public string[] TiraPNG(ref int abitanti, bool barbaro = false, bool monaco = false)
            {
                var png = this.TiraPNG(barbaro, monaco).ToList();
                if ((abitanti - png.Count) > 0)
                {
                    // Fills the settlement with 1st-level characters per hundred missing inhabitants (91
                    // popolani, 5 combattenti, 3 esperti, 0.5 adepti and 0.5 aristocratici). Any
                    // leftover becomes "Altro". These entries read like every other one, e.g.
                    // "Popolano di livello 1".
                    int l = (abitanti - png.Count) / 100;
                    string a = " " + Comune.eDiLivello.ToLower() + " " + 1.ToString();

                    int j = l*91;
                    for (int f = 0; f < j; f++)
                    {
                        png.Add(Comune.sPopolano[0] + a);
                    }
                    j = l*5;
                    for (int f = 0; f < j; f++)
                    {
                        png.Add(Comune.sCombattente[0] + a);
                    }
                    j = l*3;
                    for (int f = 0; f < j; f++)
                    {
                        png.Add(Comune.sEsperto[0] + a);
                    }

                    double d = l*0.5;
                    // When l is odd, f < l*0.5 rounds up. For example l = 3 adds 2 adepti and 2
                    // aristocratici.
                    for (int f=0; f< d; f++) {
                        png.Add(Comune.sAdepto[0] + a);
                        png.Add(Comune.sAristocratico[0] + a);
                    }
                    j = abitanti-png.Count;
                    if (j>0) {
                        const string o = "Altro";
                        for (int f=0; f< j; f++) {
                            png.Add(o);
                        }
                    }
                }
                // The caller's inhabitant count is raised to match when the rolled NPCs outnumber
                // it.
                if ((abitanti - png.Count) < 0) {
                    abitanti = png.Count;
                }
                return png.ToArray();
            }
            #endregion

            /// <summary>Restituisce un tipo di insediamento di default</summary>
            /// <exception cref="ArgumentNullException">String.IsNullOrEmpty()</exception>
            /// <exception cref="ArgumentOutOfRangeException">Nome insediamento non trovato nella lista degli insediamenti predefiniti</exception>
            public static Tipo getTipo(string nome)
            {
                if (string.IsNullOrEmpty(nome)) {
                    throw new ArgumentNullException(nameof(nome));
                }
                foreach (Tipo t in Tipi) {
                    if (nome.Trim().ToLower() == t.Nome.ToLower()) {
                        // Tipi builds new instances on every read, so the match itself is the
                        // caller's own copy.
                        return t;
                    }
                }
                throw new ArgumentOutOfRangeException();
            }
            public static Tipo Carica(string tipo)
            {
                if (string.IsNullOrEmpty(tipo)) {
                    throw new ArgumentNullException(nameof(tipo));
                }
                string[] t = tipo.Split(Etichette.cSlash[2]);
                // The stored order, set by ToString, is name, min, max, NPC count, NPC level
                // modifier, power modifier, power count, encounter, then the limit as lower,
                // average, upper. That is why the indexes are 9, 8, 10 for average, lower, upper.
                return new Tipo(t[0], int.Parse(t[1]), int.Parse(t[2]), int.Parse(t[4]), new LimiteMonete(double.Parse(t[9]), double.Parse(t[8]), double.Parse(t[10])), int.Parse(t[3]), int.Parse(t[5]), int.Parse(t[6]), int.Parse(t[7]));
            }
            /// <summary>Tira un tipo di insediamento a random</summary>
            public static Tipo TiraTipo()
            {
                int roll = Dado.Tira(out _, 1, 100, 0);
                if (roll < 11)
                { //10 1-10
                    return Tipi[0]; //Piccolo insediamento
                } else if (roll < 31)
                { //20 11-30
                    return Tipi[1]; //Borgo
                } else if (roll < 51)
                { //20 31-50
                    return Tipi[2]; //Villaggio
                } else if (roll < 71)
                { //20 51-70
                    return Tipi[3]; //Piccolo paese
                } else if (roll < 86)
                { //15 71-85
                    return Tipi[4]; //Grande paese
                } else if (roll < 96)
                { //10 86-95
                    return Tipi[5]; //Piccola città
                } else if (roll < 100)
                { //4 96-99
                    return Tipi[6]; //Grande città
                } // 1 100
                return Tipi[7]; //Metropoli
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            /// <summary>Converte l'istanza in una stringa formato DeD125A</summary>
            public override string ToString()
            {
                return this.Nome + Etichette.cSlash[2] + this.MinAbitanti.ToString() + Etichette.cSlash[2] + this.MaxAbitanti.ToString() + Etichette.cSlash[2] + this.numPNGAltoLiv.ToString() + Etichette.cSlash[2] + this.modPNGAltoLiv.ToString() + Etichette.cSlash[2] + this.ModPotereCentrale.ToString() + Etichette.cSlash[2] + this.NumPotereCentrale.ToString() + Etichette.cSlash[2] + this.iIncontro.ToString() + Etichette.cSlash[2] + this.LimiteEconomico.ToString();
            }
            /// <summary>Controlla che l'istanza corrente e quella data siano la stessa cosa</summary>
            public override bool Equals(object tipo)
            {
                if (tipo != null) {
                    if (tipo is Tipo) {
                        Tipo t = (Tipo)tipo;
                        if (this.Nome == t.Nome) {
                            if (this.MinAbitanti == t.MinAbitanti) {
                                if (this.MaxAbitanti == t.MaxAbitanti) {
                                    if (this.LimiteEconomico.Equals(t.LimiteEconomico)) {
                                        if (this.modPNGAltoLiv == t.modPNGAltoLiv) {
                                            return this.numPNGAltoLiv == t.numPNGAltoLiv;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }

            /// <summary>Limite monete</summary>
            public class LimiteMonete
            {
                #region Variabili
                /// <summary>Monete inferiori</summary>
                private double iInferiori = 0;
                /// <summary>Monete medie</summary>
                private double iMedie = 40;
                /// <summary>Monete superiori</summary>
                private double iSuperiori = 0;
                #endregion

                #region Proprietà
                /// <summary>Monete inferiori</summary>
                /// <exception cref="MoreThisThatException">Inferiori maggiore di Medie</exception>
                /// <remarks>Se minore di 0, imposta a 0</remarks>
                public double Inferiori {
                    get { return this.iInferiori; }
                    set {
                        if (value < 0) {
                            value = 0;
                        }
                        if (value != 0) {
                            if (value > this.Medie) {
                                throw new MoreThisThatException(nameof(Inferiori), nameof(Medie));
                            }
                        }
                        this.iInferiori = value;
                    }
                }
                /// <summary>Monete medie</summary>
                /// <exception cref="ArgumentOutOfRangeException">Valore minore di 0</exception>
                /// <exception cref="MoreThisThatException">Inferiori maggiore di Medie oppure Medie maggiore di Superiori</exception>
                public double Medie {
                    get { return this.iMedie; }
                    set {
                        if (value < 0) {
                            throw new ArgumentOutOfRangeException();
                        }
                        if (this.Inferiori != 0) {
                            if (value < this.Inferiori) {
                                throw new MoreThisThatException(nameof(Inferiori), nameof(Medie));
                            }
                        }
                        if (this.Superiori != 0) {
                            if (value > this.Superiori) {
                                throw new MoreThisThatException(nameof(Medie), nameof(Superiori));
                            }
                        }
                        this.iMedie = value;
                    }
                }
                /// <summary>Monete superiori</summary>
                /// <exception cref="MoreThisThatException">Superiori minore di Medie</exception>
                /// <remarks>Se minore di 0, imposta a 0</remarks>
                public double Superiori {
                    get { return this.iSuperiori; }
                    set {
                        if (value < 0) {
                            value = 0;
                        }
                        if (value != 0) {
                            if (value < this.Medie) {
                                throw new MoreThisThatException(nameof(Medie), nameof(Superiori));
                            }
                        }
                        this.iSuperiori = value;
                    }
                }
                #endregion

                /// <summary>Crea un limite monete</summary>
                public LimiteMonete(int medie, int inferiori = 0, int superiori = 0) : this(double.Parse(medie.ToString()), double.Parse(inferiori.ToString()), double.Parse(superiori.ToString())) {
                }
                /// <summary>Crea un limite monete</summary>
                public LimiteMonete(decimal medie, decimal inferiori = 0, decimal superiori = 0) : this(double.Parse(medie.ToString()), double.Parse(inferiori.ToString()), double.Parse(superiori.ToString())) {
                }
                /// <summary>Crea un limite monete</summary>
                public LimiteMonete(float medie, float inferiori = 0, float superiori = 0) : this(double.Parse(medie.ToString()), double.Parse(inferiori.ToString()), double.Parse(superiori.ToString())) {
                }
                /// <summary>Crea un limite monete</summary>
                public LimiteMonete(double medie, double inferiori = 0, double superiori = 0) {
                    // Medie is set first while both bounds are still 0, so its checks pass. Then
                    // each bound is checked against it. A bound of 0 means it is not used.
                    this.Medie = medie;
                    this.Inferiori = inferiori;
                    this.Superiori = superiori;
                }
                /// <summary>
                /// Carica un limite monete
                /// </summary>
                /// <param name="limite">LimiteMonete serializzato</param>
                /// <exception cref="ArgumentNullException">String.IsNullOrEmpty()</exception>
                public static LimiteMonete Carica(string limite)
                {
                    if (string.IsNullOrEmpty(limite)) {
                        throw new ArgumentNullException();
                    }
                    string[] l = limite.Split(Etichette.cSlash[2]);
                    // ToString writes lower, average, upper; the constructor takes the average first.
                    return new LimiteMonete(double.Parse(l[1]), double.Parse(l[0]), double.Parse(l[2]));
                }

                public override int GetHashCode()
                {
                    return base.GetHashCode();
                }
                /// <summary>Converte l'istanza in una stringa formato DeD125A</summary>
                public override string ToString()
                {
                    return this.Inferiori.ToString() + Etichette.cSlash[2] + this.Medie.ToString() + Etichette.cSlash[2] + this.Superiori.ToString();
                }
                /// <summary>Controlla che l'istanza corrente e quella data siano la stessa cosa</summary>
                public override bool Equals(object limite)
                {
                    if (limite != null) {
                        if (limite.GetType() == typeof(LimiteMonete)) {
                            LimiteMonete l = (LimiteMonete)limite;
                            if (this.Medie == l.Medie) {
                                if (this.Inferiori == l.Inferiori) {
                                    return this.Superiori == l.Superiori;
                                }
                            }
                        }
                    }
                    return false;
                }
            }
        }
    }
}
