using System.Collections;
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// A one to one map that can be read both ways; a value it does not hold maps to itself
    /// </summary>
    class BidirectionalDictionary<T> : IEnumerable
    {
        private readonly Dictionary<T, T> aToB = new Dictionary<T, T>();
        private readonly Dictionary<T, T> bToA = new Dictionary<T, T>();

        public void Add(T a, T b)
        {
            aToB.Add(a, b);
            bToA.Add(b, a);
        }

        public T GetB(T a)
        {
            return aToB.TryGetValue(a, out T b) ? b : a;
        }

        public T GetA(T b)
        {
            return bToA.TryGetValue(b, out T a) ? a : b;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return aToB.GetEnumerator();
        }
    }
}
