using System.Net;

namespace Zalmevo.Percorsi
{
	/// <summary>
	/// Indirizzo IP (v4 o v6).
	/// </summary>
	public class IP
	{
		readonly IPAddress Indirizzo;

		IP(IPAddress indirizzo)
		{
			Indirizzo = indirizzo;
		}

		/// <summary>L'indirizzo locale 127.0.0.1.</summary>
		public static IP LocalHost => new IP(IPAddress.Loopback);

		/// <summary>
		/// Determina se la stringa è un indirizzo IP, come lo legge <see cref="IPAddress" />.
		/// </summary>
		public static bool IsIP(string indirizzo, out IP ip)
		{
			ip = null;
			if (!IPAddress.TryParse(indirizzo, out IPAddress tmp))
				return false;
			ip = new IP(tmp);
			return true;
		}

		public override bool Equals(object ip) => ip is IP && Indirizzo.Equals(((IP)ip).Indirizzo);
		public override int GetHashCode() => Indirizzo.GetHashCode();
		public override string ToString() => Indirizzo.ToString();
	}
}
