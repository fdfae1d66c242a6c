using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static Zalmevo.Variabili.Etichette;
namespace Zalmevo.Percorsi
{
	/// <summary>
	/// Descrive un percorso dati sul network.
	/// </summary>
	public class PercorsoRete : Percorso
	{
		/// <summary>
		/// Inizializza un'istanza della classe <see cref="PercorsoRete" />.
		/// </summary>
		/// <param name="separatore">Il valore <see cref="Char" /> del separatore di cartelle di questo percorso.</param>
		public PercorsoRete(Char separatore = '/') : base(separatore) { }

		/// <summary>
		/// Inizializza un'istanza della classe <see cref="PercorsoRete" />.
		/// </summary>
		/// <param name="cartelle">Array di stringhe di tutte le cartelle di questo percorso.</param>
		/// <param name="nomefile">Stringa del nome del file di destinazione di questo percorso.</param>
		/// <param name="estensione">Stringa dell'estensione del file di destinazione di questo percorso.</param>
		/// <param name="protocollo">Stringa del protocollo indicato nell'<see cref="Uri" />.</param>
		/// <param name="porta">Intero che indica la porta indicata dall'<see cref="Uri" />.</param>
		/// <param name="query">Matrice di stringhe indicante i valori dopo il <see cref="Separatore" /> "?".</param>
		/// <param name="fragments">Matrice di stringhe indicante i valori dopo il #<see cref="Separatore" /> o il "&#35;".</param>
		/// <param name="separatore">Il valore <see cref="Char" /> del separatore di cartelle di questo percorso.</param>
		/// <param name="utente">Stringa dell'utente indicato nell'<see cref="Uri" />.</param>
		/// <param name="password">Stringa della password indicata nell'<see cref="Uri" />.</param>
		private PercorsoRete(String[] cartelle = null, String nomefile = "", String estensione = "", String protocollo = null, Int32 porta = -1, String[][] query = null, String[][] fragments = null, Char separatore = '/', String utente = null, String password = null)
			: base('C', cartelle, nomefile, estensione, separatore)
		{
			// Rejects a user name that itself parses as a Url before any state is set, so a
			// host-like string cannot sit in the credentials part.
			if (Url.isUrl(utente))
				throw new PhishingAttemptException(nameof(utente));

			// A null or malformed scheme falls back to the file scheme, the only scheme that is
			// accepted without a port.
			if (!Uri.CheckSchemeName(protocollo))
				protocollo = Uri.UriSchemeFile;

			// A negative port becomes the usual port of a known scheme, e.g. https gives 443. Any
			// other scheme except file has no default and is rejected.
			if (porta < 0)
			{
				if (protocollo == Uri.UriSchemeHttp)
					porta = 80;
				else if (protocollo == Uri.UriSchemeHttps)
					porta = 443;
				else if (protocollo == Uri.UriSchemeFtp)
					porta = 21;
				else if (protocollo == Uri.UriSchemeMailto)
					porta = 25;
				else if (protocollo == Uri.UriSchemeGopher)
					porta = 70;
				else if (protocollo != Uri.UriSchemeFile)
					throw new InvalidException(nameof(Porta), nameof(porta));
			}

			// Lower-cased so later comparisons with the Uri scheme constants match.
			Protocollo = protocollo.ToLower();
			Porta = porta;
			// Query and Fragments go through their setters, which strip spaces and skip empty
			// entries.
			Query = query;
			Fragments = fragments;
			// A password is stored only when a user name is present.
			if (!string.IsNullOrEmpty(utente))
			{
				Utente = utente;
				if (!string.IsNullOrEmpty(password))
				{
					Password = password;
				}
			}
		}
		/// <summary>
		/// Backing lists for Query and Fragments. The getters hand out new arrays built from them.
		/// </summary>
		List<String[]> lstQuery { get; set; } = new List<String[]>();
		List<String[]> lstFragments { get; set; } = new List<String[]>();

		/// <summary>
		/// Inizializza un'istanza della classe <see cref="PercorsoRete" />.
		/// </summary>
		/// <param name="uri">Un'istanza della classe <see cref="Uri" />.</param>
		/// <param name="separatore">Il valore <see cref="Char" /> del separatore di cartelle di questo percorso.</param>
		/// <exception cref="ArgumentNullException"><paramref name="uri" /> è <see langword="null" />.</exception>
		public PercorsoRete(Uri uri, Char separatore = '/') : base(separatore)
		{
			if (uri == null)
				throw new ArgumentNullException(nameof(uri));

			// Applies the same check to the whole user info before it is split into user and
			// password.
			if (Url.isUrl(uri.UserInfo))
				throw new PhishingAttemptException(nameof(uri));

			Protocollo = uri.Scheme;
			Indirizzo = uri.Host;
			Porta = uri.Port;

			String[] sFileEstensione = new String[2];

			List<String> lstCartelle = new List<String>();
			// Segments keep their trailing separator, so the root segment is just the separator
			// and folder segments end with it.
			var Segments = uri.Segments;
			var n = Segments.Length;
			for (Int32 i = 0; i < n; i++)
			{
				// Only for a file URI is the last segment read as file name and extension rather
				// than as a folder.
				if (i == n - 1)
				{
					if (uri.IsFile)
					{
						// Element 0 of the split is the name and element 1 the extension. Any part
						// after a second occurrence of cPunti[0] is dropped.
						sFileEstensione = uri.Segments[i].Split(cPunti[0]);
						break;
					}
				}
				// Removing the separator turns the root segment into an empty string, which the
				// check below skips.
				Segments[i] = Segments[i].Replace(Separatore.ToString(), "");
				if (!string.IsNullOrEmpty(Segments[i]))
				{
					if (Segments[i] != Separatore.ToString())
					{
						lstCartelle.Add(Segments[i]);
					}
				}
			}
			Cartelle = lstCartelle.ToArray();

			if (!string.IsNullOrEmpty(sFileEstensione[0]))
				File = sFileEstensione[0];
			// A name without cPunti[0] yields a one-element array, so Estensione is left unset.
			if (sFileEstensione.Length > 1)
				if (!string.IsNullOrEmpty(sFileEstensione[1]))
					Estensione = sFileEstensione[1];
			if (!string.IsNullOrEmpty(uri.Query))
			{
				// Substring(1) drops the leading character that Uri.Query keeps in front of the
				// query text.
				String QueryTemp = uri.Query.Substring(1);
				var lstQueryTemp = new List<String[]>();
				// Each pair is expected as a name and a value joined by cUguaglianza[0]. Empty pairs
				// are skipped and a name without a value gets an empty one.
				foreach (var Key in QueryTemp.Split(new[] { cPunteggiaturaExtra[5] }, StringSplitOptions.RemoveEmptyEntries))
				{
					var Assoc = Key.Split(cUguaglianza[0]);
					lstQueryTemp.Add(new String[] { Assoc[0], Assoc.Length > 1 ? Assoc[1] : string.Empty });
				}
				Query = lstQueryTemp.ToArray();
			}
			if (!string.IsNullOrEmpty(uri.Fragment))
			{
				String FragmentsTemp = uri.Fragment.Substring(1);
				// A fragment without the pair separator is kept whole as a single one-element
				// entry. The Uri getter writes that shape back unchanged.
				if (FragmentsTemp.Contains(cPunteggiaturaExtra[5]))
				{
					var lstFragmentsTemp = new List<String[]>();
					// A part without cUguaglianza[0] is kept as a one-element entry.
					foreach (var Key in FragmentsTemp.Split(cPunteggiaturaExtra[5]))
					{
						lstFragmentsTemp.Add(Key.Split(cUguaglianza[0]));
					}
					Fragments = lstFragmentsTemp.ToArray();
				}
				else
				{
					Fragments = new String[][] { new String[] { FragmentsTemp } };
				}
			}
			if (!string.IsNullOrEmpty(uri.UserInfo))
			{
				// Only the first cPunti[1] separates user from password, so the password keeps any
				// later occurrences.
				String[] Info = uri.UserInfo.Split(cPunti[1]);
				if (Url.isUrl(Info[0]))
					throw new PhishingAttemptException(nameof(uri));
				Utente = Info[0];
				if (Info.Length > 1)
					Password = uri.UserInfo.Substring(uri.UserInfo.IndexOf(cPunti[1].ToString()) + 1);
			}
		}

		/// <summary>
		/// Inizializza un'istanza della classe <see cref="PercorsoRete" />.
		/// </summary>
		/// <param name="ip">Un'istanza della classe <see cref="IP" />.</param>
		/// <param name="cartelle">Array di stringhe di tutte le cartelle di questo percorso.</param>
		/// <param name="nomefile">Stringa del nome del file di destinazione di questo percorso.</param>
		/// <param name="estensione">Stringa dell'estensione del file di destinazione di questo percorso.</param>
		/// <param name="protocollo">Stringa del protocollo indicato nell'<see cref="Uri" />.</param>
		/// <param name="porta">Intero che indica la porta indicata dall'<see cref="Uri" />.</param>
		/// <param name="query">Matrice di stringhe indicante i valori dopo il <see cref="Separatore" /> "?".</param>
		/// <param name="fragments">Matrice di stringhe indicante i valori dopo il #<see cref="Separatore" /> o il "&#35;".</param>
		/// <param name="separatore">Il valore <see cref="Char" /> del separatore di cartelle di questo percorso.</param>
		/// <param name="utente">Stringa dell'utente indicato nell'<see cref="Uri" />.</param>
		/// <param name="password">Stringa della password indicata nell'<see cref="Uri" />.</param>
		public PercorsoRete(IP ip, String[] cartelle = null, String nomefile = "", String estensione = "", String protocollo = null, Int32 porta = 80, String[][] query = null, String[][] fragments = null, Char separatore = '/', String utente = null, String password = null) : this(cartelle, nomefile, estensione, protocollo, porta, query, fragments, separatore, utente, password)
		{
			// Runs after the private constructor, so the scheme and port defaults are already
			// applied.
			if (ip == null)
				Indirizzo = "Localhost";
			else
				Indirizzo = ip.ToString();
		}

		/// <summary>
		/// Inizializza un'istanza della classe <see cref="PercorsoRete" />.
		/// </summary>
		/// <param name="url">Un'istanza della classe <see cref="Url" />.</param>
		/// <param name="cartelle">Array di stringhe di tutte le cartelle di questo percorso.</param>
		/// <param name="nomefile">Stringa del nome del file di destinazione di questo percorso.</param>
		/// <param name="estensione">Stringa dell'estensione del file di destinazione di questo percorso.</param>
		/// <param name="protocollo">Stringa del protocollo indicato nell'<see cref="Uri" />.</param>
		/// <param name="porta">Intero che indica la porta indicata dall'<see cref="Uri" />.</param>
		/// <param name="query">Matrice di stringhe indicante i valori dopo il <see cref="Separatore" /> "?".</param>
		/// <param name="fragments">Matrice di stringhe indicante i valori dopo il #<see cref="Separatore" /> o il "&#35;".</param>
		/// <param name="separatore">Il valore <see cref="Char" /> del separatore di cartelle di questo percorso.</param>
		/// <param name="utente">Stringa dell'utente indicato nell'<see cref="Uri" />.</param>
		/// <param name="password">Stringa della password indicata nell'<see cref="Uri" />.</param>
		public PercorsoRete(Url url, String[] cartelle = null, String nomefile = "", String estensione = "", String protocollo = null, Int32 porta = 80, String[][] query = null, String[][] fragments = null, Char separatore = '/', String utente = null, String password = null) : this(cartelle, nomefile, estensione, protocollo, porta, query, fragments, separatore, utente, password)
		{
			// A null url falls back to localhost in lower case.
			if (url == null)
				Indirizzo = "Localhost".ToLower();
			else
				Indirizzo = url.ToString();
		}

		/// <summary>
		/// Inizializza un'istanza della classe <see cref="PercorsoRete" />.
		/// </summary>
		/// <param name="percorso">Stringa contenente un percorso dati.</param>
		/// <exception cref="ArgumentNullException"><paramref name="percorso" /> è <see langword="null" />.</exception>
		/// <exception cref="InvalidException">Non è un percorso dati valido.</exception>
		public PercorsoRete(String percorso) : base(cSlash[1])
		{
			// An empty string is also rejected with ArgumentNullException.
			if (string.IsNullOrEmpty(percorso))
				throw new ArgumentNullException(nameof(percorso));

			// Accepted only when parsing yields exactly a PercorsoRete, not another Percorso type.
			// The parsed fields are copied one by one into this instance.
			if (isPercorso(percorso, out Percorso xTemp))
				if (xTemp.GetType() == typeof(PercorsoRete))
				{
					PercorsoRete x = (PercorsoRete)xTemp;
					Indirizzo = x.Indirizzo;
					Protocollo = x.Protocollo;
					Porta = x.Porta;
					Query = x.Query;
					Fragments = x.Fragments;
					Cartelle = x.Cartelle;
					File = x.File;
					Estensione = x.Estensione;
					Separatore = x.Separatore;
					Utente = x.Utente;
					Password = x.Password;
					return;
				}
			// Reached both when parsing fails and when it yields a different Percorso type.
			throw new InvalidException("sPath", nameof(percorso));
		}

		/// <summary>
		/// Indirizzo dell'<see cref="Uri" />
		/// </summary>
		public String Indirizzo { get; set; }

		/// <summary>
		/// Disco della destinazione del percorso.
		/// </summary>
		static Char Disco => '\0';

		Int32 iPorta;
		/// <summary>
		/// Porta indicata dall'<see cref="Uri" />.
		/// </summary>
		public Int32 Porta
		{
			get => iPorta;
			set
			{
				// A negative port is an error when there is no scheme, and is kept as it is for the
				// file scheme, which has no port. Otherwise the port comes from PorteStandard, and a
				// scheme missing from that table keeps the previous value.
				if (value < 0)
				{
					if (string.IsNullOrEmpty(Protocollo))
					{
						throw new InvalidException(nameof(Porta));
					}
					else if (Protocollo == Uri.UriSchemeFile)
					{
						iPorta = value;
					}
					else
					{
						foreach (KeyValuePair<String, Int32> kPair in PorteStandard)
						{
							if (kPair.Key == Protocollo)
								iPorta = kPair.Value;
						}
					}
				}
				else
					iPorta = value;
			}
		}
		/// <summary>
		/// Protocollo indicato dall'<see cref="Uri" />.
		/// </summary>
		public String Protocollo { get; set; }

		/// <summary>
		/// <see cref="Uri" /> dell'attuale percorso.
		/// </summary>
		public Uri Uri
		{
			get
			{
				StringBuilder sbBuilder = new StringBuilder();
				// Built in order: scheme prefix, credentials, then host and path from ToString,
				// then query, then fragment.
				if (!string.IsNullOrEmpty(Protocollo))
				{
					sbBuilder.Append(Protocollo.ToLower() + cPunti[1].ToString() + Separatore.ToString() + cSlash[0].ToString());
				}
				if (!string.IsNullOrEmpty(Utente))
				{
					sbBuilder.Append(Utente);
					if (string.IsNullOrEmpty(Password) == false)
					{
						sbBuilder.Append(cPunti[1].ToString() + Password);
					}
					sbBuilder.Append(cPunteggiaturaExtra[1].ToString());
				}
				// Substring(2) drops the two cSeparatore characters that ToString puts before the
				// host, because the scheme prefix has already supplied its own.
				sbBuilder.Append(ToString().Substring(2));
				if (Query != null)
				{
					if (Query.Length > 0)
					{
						sbBuilder.Append(cPunti[3]);
						var Len = Query.Length;
						for (Int32 i = 0; i < Len; i++)
						{
							sbBuilder.Append(Query[i][0] + cUguaglianza[0].ToString() + Query[i][1]);
							if (i < Len - 1)
							{
								sbBuilder.Append(cPunteggiaturaExtra[5].ToString());
							}
						}
					}
				}
				if (Fragments != null)
					if (Fragments.Length > 0)
					{
						sbBuilder.Append(cPunteggiaturaExtra[4]);
						// A lone one-element fragment is written bare, matching how the Uri
						// constructor stores a fragment that has no pairs.
						if (Fragments.Length == 1 && Fragments[0].Length == 1)
						{
							sbBuilder.Append(Fragments[0][0]);
						}
						else
						{
							for (Int32 i = 0; i < Fragments.Length; i++)
							{
								sbBuilder.Append(string.Join(cUguaglianza[0].ToString(), Fragments[i]));
								if (i < Fragments.Length - 1)
								{
									sbBuilder.Append(cPunteggiaturaExtra[5].ToString());
								}
							}
						}
					}
				// The Uri constructor throws UriFormatException if the assembled string is not a
				// valid absolute URI.
				return new Uri(sbBuilder.ToString());
			}
		}
		/// <summary>
		/// Utente indicato dall'<see cref="Uri" />.
		/// </summary>
		public String Utente { get; set; }
		/// <summary>
		/// Password indicata dall'<see cref="Uri" />.
		/// </summary>
		public String Password { get; set; }
		/// <summary>
		/// Una matrice di stringhe indicante i valori dopo il <see cref="Separatore" /><see cref="cPunteggiaturaExtra" />[3] (per esempio da una variabile d'espressione &#34;?nome=valore&#34;: "nome", "valore").
		/// </summary>
		public String[][] Query
		{
			get
			{
				// The outer array is new on every call, but the inner arrays are the stored ones.
				return lstQuery.ToArray();
			}
			set
			{
				// Null or empty clears the list. A value whose entries are all empty leaves the
				// previous list in place.
				if (Variabili.Lista.IsNullOrEmpty(value))
					lstQuery.Clear();
				else
				{
					var valori = new List<String[]>();
					foreach (String[] array in value)
					{
						if (!Variabili.Lista.IsNullOrEmpty(array))
						{
							// Spaces are removed from names and values. Each non-empty entry must
							// hold at least two elements.
							valori.Add(new String[] { array[0].Replace(' '.ToString(), ""), array[1].Replace(' '.ToString(), "") });
						}
					}
					if (valori.Count > 0)
						lstQuery = valori;
				}
			}
		}
		/// <summary>
		/// Matrice di stringhe indicante i valori dopo il <see cref="Separatore" />#<see cref="Separatore" /> o il #<see cref="cPunteggiaturaExtra" />[4] (per esempio da una variabile d'espressione &#34;#nome=valore&#34;: "nome", "valore").
		/// </summary>
		public String[][] Fragments
		{
			get
			{
				return lstFragments.ToArray();
			}
			set
			{
				if (Variabili.Lista.IsNullOrEmpty(value))
					lstFragments.Clear();
				else
				{
					var valori = new List<String[]>();
					foreach (String[] array in value)
					{
						if (!Variabili.Lista.IsNullOrEmpty(array))
						{
							// Unlike Query, a one-element entry is allowed here and kept as a bare
							// fragment.
							if (array.Length > 1)
								valori.Add(new String[] { array[0].Replace(' '.ToString(), ""), array[1].Replace(' '.ToString(), "") });
							else
								valori.Add(new String[] { array[0].Replace(' '.ToString(), "") });
						}
					}
					if (valori.Count > 0)
						lstFragments = valori;
				}
			}
		}

		/// <summary>
		/// Determina se lo specificato <see cref="Object" /> è uguale all'attuale <see cref="PercorsoRete" />.
		/// </summary>
		/// <param name="indirizzo">L'<see cref="Object" /> da confrontare con l'attuale <see cref="PercorsoRete" />.</param>
		/// <returns><see langword="true" /> se lo specificato <see cref="Object" /> è uguale all'attuale <see cref="PercorsoRete" />; altrimenti, <see langword="false" />.</returns>
		public override bool Equals(Object indirizzo)
		{
			// Strings are parsed into a Percorso first. If parsing fails, the string falls through
			// every check and compares false.
			if (indirizzo != null)
			{
				if (indirizzo is string)
				{
					if (isPercorso(indirizzo.ToString(), out Percorso p))
					{
						indirizzo = p;
					}
				}
				// IP and Url compare only the host. If this host is not of that kind, the check
				// falls through to the next ones.
				if (indirizzo is IP)
				{
					if (IP.IsIP(Indirizzo, out IP ipThis))
					{
						return ipThis.Equals(indirizzo);
					}
				}
				if (indirizzo is Url)
				{
					if (Url.isUrl(Indirizzo, out Url urlThis))
					{
						return urlThis.Equals(indirizzo);
					}
				}
				if (indirizzo is Uri)
				{
					return Uri.ToString() == indirizzo.ToString();
				}
				// A PercorsoRete is matched by its Uri; any other Percorso by its string form.
				if (indirizzo is PercorsoRete)
				{
					return Uri.ToString() == ((PercorsoRete)indirizzo).Uri.ToString();
				}
				if (indirizzo is Percorso)
				{
					return base.ToString() == indirizzo.ToString();
				}
			}
			return false;
		}
		/// <summary>
		/// Restituisce la rappresentazione in stringa dell'attuale <see cref="PercorsoRete" />.
		/// </summary>
		/// <returns>Una stringa che rappresenta l'attuale <see cref="PercorsoRete" />.</returns>
		public override String ToString()
		{
			// Form: two cSeparatore, the host, then cPunti[1] and the port unless the scheme is
			// file, then the separator and the base path after its first separator.
			StringBuilder sbString = new StringBuilder(cSeparatore.ToString() + cSeparatore.ToString() + Indirizzo);
			if (!string.IsNullOrEmpty(Protocollo))
				if (Protocollo.ToLower() != Uri.UriSchemeFile)
					sbString.Append(cPunti[1].ToString() + Porta.ToString());
			sbString.Append(Separatore.ToString());
			if (base.ToString() != Separatore.ToString())
				sbString.Append(base.ToString().Substring(base.ToString().IndexOf(Separatore.ToString()) + 1));
			return sbString.ToString();
		}
		/// <summary>
		/// Determina hash function per l'attuale <see cref="PercorsoRete" />.
		/// </summary>
		/// <returns>Un valore hash per l'attuale <see cref="PercorsoRete" />.</returns>
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Defaults used by the Porta setter. The private constructor applies its own defaults
		/// before this setter is reached.
		/// </summary>
		public static Dictionary<String, Int32> PorteStandard { get; } = new Dictionary<String, int>
		{
			{Uri.UriSchemeHttp, 80},
			{Uri.UriSchemeHttps, 443},
			{Uri.UriSchemeFtp, 21},
			{Uri.UriSchemeMailto, 25},
			{Uri.UriSchemeGopher, 70}
		};
	}
	/// <summary>
	/// Contiene informazioni in formato <see cref="String" />.
	/// </summary>
	public class Url
	{
		/// <summary>
		/// <see cref="String" /> di <see cref="Dominio" /> WWW.
		/// </summary>
		public const string WWW = "www";
		List<string> lstDomini { get; } = new List<string>();
		/// <summary>
		/// Array di <see cref="String" /> di domini dell'<see cref="Host" />.
		/// </summary>
		/// <exception cref="EmptyArrayException"><paramref name="value" /> è <see langword="null" />.</exception>
		/// <exception cref="EmptyArrayException"><paramref name="value" /> è vuoto.</exception>
		public string[] Dominio
		{
			// Returns a copy, so editing the array does not change the domains.
			get => lstDomini.ToArray();
			set
			{
				if (value == null)
					throw new EmptyArrayException("Dominio");
				Int32 Len = value.Length;
				if (Len < 1)
					throw new EmptyArrayException("Dominio");

				// Empty entries are skipped and the rest lower-cased. They are appended to any
				// domains already stored.
				for (Int32 i = 0; i < Len; i++)
				{
					if (!string.IsNullOrEmpty(value[i]))
					{
						lstDomini.Add(value[i].ToLower());
					}
				}
				if (lstDomini.Count < 1)
					throw new EmptyArrayException("Dominio");
			}
		}
		String sEstensione;
		/// <summary>
		/// Estensione del'<see cref="Host" />.
		/// </summary>
		/// <exception cref="ArgumentNullException">Estensione è <see langword="null" />.</exception>
		public string Estensione
		{
			get => sEstensione;
			set
			{
				// For a bare localhost host the extension is ignored, so an empty one is allowed.
				// This reads Dominio, so Dominio must be set first.
				if (Dominio.Length == 1)
				{
					if (Dominio[0] == "Localhost".ToLower())
						return;
				}
				if (string.IsNullOrEmpty(value))
					throw new ArgumentNullException();
				sEstensione = value;
			}
		}
		/// <summary>
		/// Host dell'attuale <see cref="Url" /> in termini di <see cref="Uri" />. 
		/// </summary>
		public Uri Host => new Uri(ToString());
		/// <summary>
		/// Inizializza un'istanza della classe <see cref="Url" /> dello specificato <paramref name="domini" /> e <paramref name="estensione" />.
		/// </summary>
		/// <param name="domini">Array di <see cref="String" /> dei domini dell'attuale <see cref="Host" />.</param>
		/// <exception cref="ArgumentNullException">Stringa dell'estensione è <see langword="null" />.</exception>
		/// <exception cref="EmptyArrayException">Array dei domini è <see langword="null" /> oppure non dispone di <see cref="String" />.</exception>
		public Url(string[] domini, string estensione)
		{
			// Order matters: the Estensione setter checks Dominio.
			Dominio = domini;
			Estensione = estensione;
		}
		/// <summary>
		/// Inizializza un'istanza della classe <see cref="Url" /> dello specificato <paramref name="uri" /> di tipo <see cref="Uri" />.
		/// </summary>
		/// <param name="uri">Un'istanza della classe <see cref="Uri" />.</param>
		/// <exception cref="InvalidException">Non è un url &#34;www.x.y&#34;.</exception>
		public Url(Uri uri) : this(uri.Host) { }
		/// <summary>
		/// Inizializza un'istanza della classe <see cref="Url" /> dello specificato <paramref name="url" /> di tipo <see cref="Uri" />.
		/// </summary>
		/// <param name="url">Stringa di un percorso per un url &#34;www.x.y&#34;.</param>
		/// <exception cref="InvalidException"><paramref name="url" /> non è un url &#34;www.x.y&#34;.</exception>
		public Url(string url)
		{
			if (isUrl(url, out Url urlTemp))
			{
				Dominio = urlTemp.Dominio;
				Estensione = urlTemp.Estensione;
			}
			else
				throw new InvalidException(typeof(Url), nameof(url));
		}

		/// <summary>
		/// Determina se lo specificato <see cref="Url" /> è un <see cref="Url" />.
		/// </summary>
		/// <param name="Stringa">Un <see cref="Url" />.</param>
		public static bool isUrl(string Stringa) => isUrl(Stringa, out Url url);
		/// <summary>
		/// Determina se lo specificato <see cref="Url" /> è un <see cref="Url" />.
		/// </summary>
		/// <param name="Stringa">Una <see cref="String" />.</param>
		/// <param name="url">Un'istanza della classe <see cref="Url" />.</param>
		public static bool isUrl(string Stringa, out Url url)
		{
			url = null;
			if (!string.IsNullOrEmpty(Stringa))
			{
				// An IP string counts as a Url only when it equals the local host.
				if (IP.IsIP(Stringa, out IP ipTemp))
				{
					if (ipTemp.Equals(IP.LocalHost))
					{
						url = new Url(new[] { "Localhost".ToLower() }, string.Empty);
						return true;
					}
					return false;
				}
				if (Stringa.Contains(cPunti[0].ToString()))
				{
					var ss = Stringa.Split(cPunti[0]);
					if (ss.Length > 1)
					{
						// A leading www label is skipped and not stored as a domain.
						Int32 inizio = 0;
						if (ss[inizio] == WWW)
							inizio++;
						// Anything after cPunti[1] in the last label is cut off. That label
						// becomes the extension and must be 2 to 63 characters long.
						ss[ss.Length - 1] = ss.Last().Split(cPunti[1])[0];
						if (ss.Last().Length < 2 || ss.Last().Length > 63)
						{
							return false;
						}
						List<string> lstTemp = new List<string>();
						Int32 n = ss.Length;
						// The labels between the optional www and the extension become the
						// domains. At least one is required.
						for (Int32 i = inizio; i < n - 1; i++)
						{
							if (!string.IsNullOrEmpty(ss[i]))
							{
								lstTemp.Add(ss[i].ToLower());
							}
						}
						if (lstTemp.Count > 0)
						{
							url = new Url(lstTemp.ToArray(), ss.Last());
							return true;
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Restituisce la rappresentazione in stringa dell'attuale <see cref="Url" />.
		/// </summary>
		/// <returns>Una stringa che rappresenta l'attuale <see cref="Url" />.</returns>
		public override string ToString()
		{
			if (Dominio.Length == 1)
			{
				if (Dominio[0] == "Localhost".ToLower())
					return Dominio[0];
			}
			// The www prefix is always written, even when the parsed text lacked it.
			StringBuilder sbUrl = new StringBuilder(WWW + cPunti[0].ToString());
			foreach (string sDominio in Dominio)
			{
				sbUrl.Append(sDominio + cPunti[0].ToString());
			}
			return sbUrl.Append(Estensione).ToString();
		}
		public override int GetHashCode() => ToString().GetHashCode();
		/// <summary>
		/// Determina se lo specificato <see cref="Object" /> è uguale all'attuale <see cref="Url" />.
		/// </summary>
		/// <param name="url">L'<see cref="Object" /> da confrontare con l'attuale <see cref="Url" />.</param>
		/// <returns><see langword="true" /> se lo specificato <see cref="Object" /> è uguale all'attuale <see cref="Url" />; altrimenti, <see langword="false" />.</returns>
		public override bool Equals(Object url)
		{
			if (url != null)
			{
				// Strings and Uri values are converted first. A string that is not a url compares
				// false.
				if (url.GetType() == typeof(String))
				{
					if (!isUrl((String)url, out Url urlTemp))
						return false;
					url = urlTemp;
				}
				if (url.GetType() == typeof(Uri))
				{
					url = new Url((Uri)url);
				}
				if (url.GetType() == typeof(Url))
				{
					var u1 = (Url)url;
					if (Dominio.SequenceEqual(u1.Dominio))
						if (Estensione == u1.Estensione)
							return true;
				}
			}
			return false;
		}
	}
}
