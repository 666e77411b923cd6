/*
 * Keeps TrafficLineGroup items in a binary min-heap ordered by AStarCost. The heap lives in a List
 * but is addressed with 1-based indices, so node a has children at 2a and 2a+1, which are list
 * slots 2a-1 and 2a. Insert sifts a new item up, Heapify sifts one down, and RemoveRoot hands back
 * the item in the root slot.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
	public class PriorityQueue
	{
		public List<TrafficLineGroup> heap = new List<TrafficLineGroup>();

		/// <summary>
		/// Copies the starting set and orders it once; a null set leaves the queue empty.
		/// </summary>
		public PriorityQueue(List<TrafficLineGroup> startingSet)
		{
			if (startingSet != null)
			{
				heap.AddRange(startingSet);
				BuildHeap();
			}
		}

		public PriorityQueue()
		{
		}

		public void Clear()
		{
			heap.Clear();
		}

		/// <summary>
		/// Swaps node a with its cheaper child while that child costs less, then repeats from the
		/// child's slot; a must be 1-based.
		/// </summary>
		public void Heapify(int a)
		{
			int smallest = a;
			if (2 * a <= heap.Count && heap[2 * a - 1].AStarCost < heap[smallest - 1].AStarCost)
			{
				smallest = 2 * a;
			}
			if (2 * a + 1 <= heap.Count && heap[2 * a - 1 + 1].AStarCost < heap[smallest - 1].AStarCost)
			{
				smallest = 2 * a + 1;
			}
			if (smallest != a)
			{
				TrafficLineGroup temp = heap[a - 1];
				heap[a - 1] = heap[smallest - 1];
				heap[smallest - 1] = temp;
				Heapify(smallest);
			}
		}

		public void BuildHeap()
		{
			for (int i = heap.Count - 1; i >= 0; i--)
			{
				Heapify(i + 1);
			}
		}

		public void Insert(TrafficLineGroup element)
		{
			heap.Add(element);
			// Climbs from the new last node while it costs less than its parent at index/2; for
			// example, index 5 compares with 2, then 2 with 1.
			for (int index = heap.Count; index > 1 && heap[index - 1].AStarCost < heap[index / 2 - 1].AStarCost; index /= 2)
			{
				TrafficLineGroup temp = heap[index - 1];
				heap[index - 1] = heap[index / 2 - 1];
				heap[index / 2 - 1] = temp;
			}
		}

		public TrafficLineGroup RemoveRoot()
		{
			TrafficLineGroup result = heap[0];
			heap.RemoveAt(0);
			if (heap.Count > 1)
			{
				// Moves the last item into the front slot, then sifts it down from index 1.
				heap.Insert(0, heap[heap.Count - 1]);
				heap.RemoveAt(heap.Count - 1);
				Heapify(1);
			}
			return result;
		}

		public void PrintHeap()
		{
			if (heap.Count == 0)
			{
				return;
			}
			float minCost = 1E+10f;
			string text = string.Empty;
			for (int i = 0; i < heap.Count; i++)
			{
				text = text + heap[i].AStarCost + " ; ";
				if (minCost > heap[i].AStarCost)
				{
					minCost = heap[i].AStarCost;
				}
			}
			Debug.Log(text);
			Debug.Log($"{minCost == heap[0].AStarCost}    {minCost}{string.Empty}");
		}
	}
}
