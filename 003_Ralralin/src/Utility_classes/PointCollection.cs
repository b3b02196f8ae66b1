/*
 * A typed collection of Point values built on CollectionBase. Every member goes through the inner
 * List, and the indexer casts items back to Point. Points are structs, so IndexOf, Contains and
 * Remove match by coordinates, and the sized constructor adds n copies of one value.
 */
using System;
using System.Drawing;
using System.Collections;

namespace Ralralin.Utility_classes
{
	// Maintains a collection of Points
	public class PointCollection: CollectionBase
	{
		public PointCollection()
		{
		}
		// Constructor
		public PointCollection(int n, Point value)
		{
			for (int i = 0; i < n; i++)
				List.Add(value);
		}

		// Standard indexer for collection
		public Point this[int index]
		{
			get
			{
				return (Point) List[index];
			}
			set
			{
				List[index] = value;
			}
		}
		public int Add(Point value)
		{
			// Returns the position at which the point was added.
			return (List.Add(value));
		}

		public int IndexOf(Point value)
		{
			return (List.IndexOf(value));
		}

		public void Insert(int index, Point value)
		{
			List.Insert(index, value);
		}

		public void Remove(Point value)
		{
			List.Remove(value);
		}
		public bool Contains(Point value)
		{
			return (List.Contains(value));
		}
	}
}
