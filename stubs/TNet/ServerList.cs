// Stand-in for TNet's ServerList (own code, written from the game's calls): the servers a lobby knows.
namespace TNet
{
	public class ServerList
	{
		public class Entry
		{
			public string externalAddress;
			public string internalAddress;
		}

		public List<Entry> list = new List<Entry>();

		// A server announced itself (again): one entry per address.
		internal void Add(string address)
		{
			for (int i = 0; i < list.size; i++)
				if (list[i].externalAddress == address) return;
			list.Add(new Entry { externalAddress = address, internalAddress = address });
		}

		internal void Remove(string address)
		{
			for (int i = list.size - 1; i >= 0; i--)
				if (list[i].externalAddress == address) list.RemoveAt(i);
		}
	}
}
