/*
 * Keeps only the newest count items, dropping the oldest on overflow. GetList returns them oldest
 * first.
 */
using System.Collections.Generic;
public class RingBuffer<T> {
	//队列
	Queue<T> _list;
	int maxcnt;
	public RingBuffer(int count) {
		_list = new Queue<T>(count);
		maxcnt = count;
	}
	// 元素入队
	public void Add(T item) {
		if (_list.Count >= maxcnt) {
			_list.Dequeue();
		}
		_list.Enqueue(item);
	}

	public T[] GetList() {
		return _list.ToArray();
	}

}
