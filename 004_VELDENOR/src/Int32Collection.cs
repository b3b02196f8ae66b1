/*
 * Wraps CollectionBase as a list of ints, boxing values into the untyped List and unboxing them in
 * the indexer. The (n) constructor only reserves capacity and leaves Count at zero, while (n,
 * value) appends n copies. Remove drops only the first match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace VELDENOR
{
    public class Int32Collection : CollectionBase
    {
        public Int32Collection() : base()
        {
        }

        public Int32Collection(int n, int value) : base()
        {
            for(int i=0;i<n;i++)
                List.Add(value);
        }

        public Int32Collection(int n) : base(n)
        {
        }

        public int this[int index]
        {
            get { return (int)List[index]; }
            set { List[index] = value; }
        }

        public int Add(int value)
        {
            return List.Add(value);
        }

        public int IndexOf(int value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, int value)
        {
            List.Insert(index, value);
        }

        public void Remove(int value)
        {
            List.Remove(value);
        }

        public bool Contains(int value)
        {
            return List.Contains(value);
        }

    }

}
