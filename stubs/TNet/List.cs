// Stand-in for TNet's List<T> (own code, written from the game's calls): a growing array with a public size.
namespace TNet
{
	public class List<T>
	{
		T[] buffer = new T[8];

		public int size;

		public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

		public void Add(T item)
		{
			if (size == buffer.Length) System.Array.Resize(ref buffer, size * 2);
			buffer[size++] = item;
		}

		public void RemoveAt(int index)
		{
			for (int i = index; i < size - 1; i++) buffer[i] = buffer[i + 1];
			buffer[--size] = default(T);
		}

		public void Clear()
		{
			System.Array.Clear(buffer, 0, size);
			size = 0;
		}
	}
}
