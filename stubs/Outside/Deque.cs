// Stand-in for Nito.Deque<T>, the double-ended queue the scripts use; written from its callers in src/
// (AddToBack, RemoveFromFront, PeekFromBack, Get(i), Count). Wraps the NuGet package's
// Nito.Collections.Deque<T> (sealed), handing each member on to it.
namespace Nito {
	public class Deque<T> {
		readonly Nito.Collections.Deque<T> items = new Nito.Collections.Deque<T>();

		public int Count { get { return items.Count; } }
		public void AddToBack(T value) { items.AddToBack(value); }
		public T RemoveFromFront() { return items.RemoveFromFront(); }
		public T PeekFromBack() { return items[items.Count - 1]; }
		public T Get(int index) { return items[index]; }
	}
}
