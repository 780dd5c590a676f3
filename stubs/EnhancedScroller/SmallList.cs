// Stand-in for EnhancedUI's SmallList: a growable array with a public Count.
namespace EnhancedUI
{
    public class SmallList<T>
    {
        public T[] data = new T[4];
        public int Count;

        public T this[int i]
        {
            get { return data[i]; }
            set { data[i] = value; }
        }

        public void Add(T item)
        {
            if (Count == data.Length) System.Array.Resize(ref data, data.Length * 2);
            data[Count++] = item;
        }
    }
}
