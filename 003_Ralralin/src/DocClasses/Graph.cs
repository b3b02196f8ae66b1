using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.DocClasses
{
    public static class Graph
    {
        /// <summary>
        /// The prefix followed by the first number no graph of the variables' document is named with.
        /// </summary>
        public static string GenerateNextMultiVarGraphName(string prefix, CVarArray variables)
        {
            var graphs = variables?.Document?.Graphs;
            int n = 1;
            while (graphs != null && graphs.Exists(g => g.Name == $"{prefix} {n}"))
                n++;
            return $"{prefix} {n}";
        }
    }
}
