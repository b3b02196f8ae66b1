using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralralin.DB
{
    /// <summary>
    /// Numbers the tests a referent records at the same time, so that each gets its own second
    /// reference and file name.
    /// </summary>
    public static class Indexer
    {
        /// <summary>The index handed out for a referent and creation time.</summary>
        public struct FileIndex
        {
            public int index;
        }

        static readonly Dictionary<Tuple<int, DateTime>, int> handedOut = new Dictionary<Tuple<int, DateTime>, int>();

        /// <summary>
        /// The file name of a test: referent, second reference (-1 for none) and creation time.
        /// </summary>
        public static string getFileNameString(int referent1Id, int? referent2Id, DateTime creation)
        {
            return referent1Id + "_" + (referent2Id ?? -1) + "_" + creation.ToString("yyyyMMdd_HHmmss");
        }

        /// <summary>
        /// The first free second reference for the referent's tests of that time, then 0 once it
        /// was handed out, so that a caller asks until it gets 0.
        /// </summary>
        public static FileIndex getIndex(int referent1Id, DateTime creation)
        {
            var key = Tuple.Create(referent1Id, creation);
            if (handedOut.Remove(key))
                return new FileIndex { index = 0 };
            int index = NextFreeIndex(referent1Id, creation);
            if (index != 0)
                handedOut[key] = index;
            return new FileIndex { index = index };
        }

        /// <summary>
        /// The given second reference when no stored test of the referent and time has it,
        /// otherwise the first free one.
        /// </summary>
        public static int? getFileIndex(int referent1Id, int? referent2Id, DateTime creation)
        {
            using (EFcBioModel dbContext = new EFcBioModel())
            {
                if (!dbContext.Test.Any(t => t.Referent1Id == referent1Id && t.Referent2Id == referent2Id && t.DateTimeCreation == creation))
                    return referent2Id;
            }
            return NextFreeIndex(referent1Id, creation);
        }

        static int NextFreeIndex(int referent1Id, DateTime creation)
        {
            using (EFcBioModel dbContext = new EFcBioModel())
            {
                List<int?> used = dbContext.Test.Where(t => t.Referent1Id == referent1Id && t.DateTimeCreation == creation)
                    .Select(t => t.Referent2Id).ToList();
                return used.Count == 0 ? 0 : used.Max(r => r ?? 0) + 1;
            }
        }
    }
}
