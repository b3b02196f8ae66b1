/*
 * Reports a graph failure as an exception that holds an error code and, when known, the graph it
 * came from; Message builds its text from both.
 */
using System;
using System.Windows.Forms;


using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.GraphDefForms;

namespace Ralralin.DocClasses.Graph_Classes
{
	/// <summary>
	/// Handles exceptions linked to graph drawing
	/// </summary>
    public class GraphException : Exception
	{
		#region member attributes
		private GraphErrors graphError;
		private CGraph sourceGraph;
		#endregion

		#region Exception errors list
		public enum GraphErrors
		{
			/// <summary>
			/// The enum names, not these numbers, appear in Message.
			/// </summary>
			GraphicError = -1,
			UnknownErr = 0,
			NoVariable = 1
		}
		#endregion
		#region Properties
		public GraphErrors GraphError
		{
			get { return graphError; }

			set { graphError = value; }
		}
		public CGraph GraphSrc {
			get
			{
				return sourceGraph;
			}
			set 
			{
				sourceGraph = value;
			}
		}
		#endregion
		#region Construction Destruction
		/// <param name="graphSrc"></param>
		/// <param name="exeptionKind"></param>
		public GraphException (CGraph graphSrc, GraphErrors exeptionKind):base()
		{
			sourceGraph = graphSrc;
			graphError = exeptionKind;
		}
		/// <param name="exeptionKind"></param>
		public GraphException(GraphErrors exeptionKind) : base()
		{
			// Without a source graph, Message ends in empty parentheses.
			sourceGraph = null;
			graphError = exeptionKind;
		}
		#endregion
		#region Display
		public override string Message {
			get
			{
				// The graph part uses CGraph.ToString, name then type text: NoVariable on a graph
				// named G1 of type kVary_Varx gives "GraphError: NoVariable (G12D1 (xy))".
				return "GraphError: " + graphError.ToString() +  ' ' + "(" + sourceGraph?.ToString() + ")";
			}
		}
		public static string GraphErrMessage { get => "Graphic error \n \n"; }
		#endregion
	
	}
}
