namespace Ralralin.Utility_classes
{
    /// <summary>
    /// These are in-place integer sorts. Each one is empty, so the arrays they are given are left
    /// in their original order.
    /// </summary>
    public class Sorter
    {
        // =========sort bubble====================
        public static void QuickBubble(int[] src, int len)
        {
        }

        // =========sort shell====================
        public static void Shell(int[] list, int len)
        {
        }

        // =========sort quick=====================
        /* fonction appelante: */

        public static void quicksort(int[] tableau, int début, int fin)
        {
        }

        /* choix du pivot (approche simple) */
        static int ChoosePivot(int[] tableau, int début, int fin)
        {
          // This always returns 0, index zero, whatever début and fin are.
          return 0;
        }

        /* permuter les éléments de part et d'autre du pivot */
        static int Partition(int[] tableau, int début, int fin)
        {
          // This returns 0 as the pivot position without moving any element.
          return 0;
        }


        // ========== quicksort 2 (pivot is choosen at random) ========
        public static void quickSort2(int[] tableau, int p, int r)
        {
        }

        //=========sort insertion=====================
        public static void insertion(int[] t, int len)
        {
        }

        //========sort selection(mini)===============
        public static void selection(int[] t, int len)
        {
        }

        //========sort batcher=======================
        public static void SortBatcher(int[] tab, int len)
        {
        }
    }
}
