using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static Zalmevo.Variabili.Etichette;
namespace Zalmevo.Percorsi
{
	/// <summary>
	/// Descrive un percorso dati locale: disco, cartelle, file ed estensione.
	/// </summary>
	public class Percorso
	{
		/// <summary>Caratteri che nessun percorso può contenere.</summary>
		static readonly Char[] cNonValidi = { '<', '>', '"', '|', '*', '?' };
		/// <summary>Separatori accettati in un percorso locale, su ogni sistema.</summary>
		static readonly Char[] cSeparatori = { '\\', cSlash[1] };

		List<String> lstCartelle { get; set; } = new List<String>();

		/// <summary>
		/// Inizializza un'istanza della classe <see cref="Percorso" />.
		/// </summary>
		public Percorso(Char disco, String[] cartelle = null, String file = "", String estensione = "", Char separatore = '\\')
		{
			Disco = disco;
			Cartelle = cartelle;
			File = file;
			Estensione = estensione;
			Separatore = separatore;
		}
		/// <summary>
		/// Inizializza un'istanza della classe <see cref="Percorso" /> con il solo separatore.
		/// </summary>
		protected Percorso(Char separatore)
		{
			Separatore = separatore;
		}

		/// <summary>Disco del percorso: scritto con cPunti[1] solo quando è una lettera.</summary>
		public Char Disco { get; set; }
		public Char Separatore { get; set; }
		/// <summary>
		/// Le cartelle del percorso. Null e nomi vuoti vengono saltati.
		/// </summary>
		public String[] Cartelle
		{
			get => lstCartelle.ToArray();
			set => lstCartelle = (value ?? new String[0]).Where(c => !string.IsNullOrEmpty(c)).ToList();
		}
		public String File { get; set; }
		public String Estensione { get; set; }

		/// <summary>
		/// Determina se la stringa è un percorso dati.
		/// </summary>
		public static bool isPercorso(String percorso) => isPercorso(percorso, out _);
		/// <summary>
		/// Determina se la stringa è un percorso dati: un <see cref="Uri" /> assoluto con schema
		/// diverso da file dà un <see cref="PercorsoRete" />, un percorso locale assoluto un
		/// <see cref="Percorso" />.
		/// </summary>
		public static bool isPercorso(String percorso, out Percorso risultato)
		{
			risultato = null;
			if (string.IsNullOrEmpty(percorso))
				return false;
			if (Uri.TryCreate(percorso, UriKind.Absolute, out Uri uri) && uri.Scheme != Uri.UriSchemeFile)
			{
				risultato = new PercorsoRete(uri);
				return true;
			}
			Char disco = cSlash[0];
			String resto = percorso;
			// A drive letter is followed by cPunti[1]; no other cPunti[1] may stand in a path.
			if (percorso.Length > 1 && Char.IsLetter(percorso[0]) && percorso[1] == cPunti[1])
			{
				disco = percorso[0];
				resto = percorso.Substring(2);
			}
			if (resto.Length == 0 || Array.IndexOf(cSeparatori, resto[0]) < 0)
				return false;
			if (resto.IndexOfAny(cNonValidi) >= 0 || resto.IndexOf(cPunti[1]) >= 0)
				return false;
			List<String> parti = resto.Split(cSeparatori).Where(c => !string.IsNullOrEmpty(c)).ToList();
			String file = string.Empty;
			String estensione = string.Empty;
			if (Array.IndexOf(cSeparatori, resto[resto.Length - 1]) < 0)
			{
				file = parti.Last();
				parti.RemoveAt(parti.Count - 1);
				Int32 punto = file.LastIndexOf(cPunti[0]);
				if (punto >= 0)
				{
					estensione = file.Substring(punto + 1);
					file = file.Substring(0, punto);
				}
			}
			risultato = new Percorso(disco, parti.ToArray(), file, estensione, cSlash[0]);
			return true;
		}
		/// <summary>
		/// Determina se il percorso è locale e inizia con la radice; una radice vuota accetta ogni
		/// percorso locale.
		/// </summary>
		public static bool isInterno(String percorso, String radice)
		{
			if (!isPercorso(percorso, out Percorso p) || p is PercorsoRete)
				return false;
			return percorso.StartsWith(radice ?? string.Empty);
		}

		/// <summary>
		/// Restituisce la rappresentazione in stringa dell'attuale <see cref="Percorso" />.
		/// </summary>
		public override String ToString()
		{
			StringBuilder sb = new StringBuilder();
			if (Char.IsLetter(Disco))
				sb.Append(Disco.ToString() + cPunti[1].ToString());
			sb.Append(Separatore);
			foreach (String cartella in lstCartelle)
				sb.Append(cartella + Separatore.ToString());
			sb.Append(File);
			if (!string.IsNullOrEmpty(Estensione))
				sb.Append(cPunti[0].ToString() + Estensione);
			return sb.ToString();
		}
		/// <summary>
		/// Due percorsi sono uguali quando hanno la stessa rappresentazione in stringa.
		/// </summary>
		public override bool Equals(Object percorso) => percorso is Percorso && ToString() == percorso.ToString();
		public override int GetHashCode() => ToString().GetHashCode();
	}
	public class InvalidPathException : InvalidException
	{
		public InvalidPathException(string paramName) : base(Files.Etichette.sPath[0], paramName) { }
	}
	public class PathNotFoundException : ArgumentException
	{
		public PathNotFoundException(string paramName) : base(Files.Etichette.sPath[0] + " " + "Not".ToLower() + " " + "Found".ToLower() + cPunti[0].ToString(), paramName) { }
	}
	public class PhishingAttemptException : ArgumentException
	{
		public PhishingAttemptException(string paramName) : base("Phishing" + " " + "Attempt".ToLower() + cPunti[0].ToString(), paramName) { }
	}
}
