/*
 * Carries the reason for a graph change and an optional object that goes with it; both are set
 * once, in the constructor.
 */
using System;

namespace Ralralin.DocClasses.Graph_Classes
{
  //===========================================================================
  public class GraphEventArgs : EventArgs
    {
    GraphChangeReasons reason;
    object             info;



    //-----------------------------------------------------------------------------
    public GraphChangeReasons Reason { get => reason; private set => reason = value; }
    public object Info { get => info; private set => info = value; }


    //-----------------------------------------------------------------------------
    public GraphEventArgs(GraphChangeReasons reason=GraphChangeReasons.unkown,object info=null)
      {
      this.reason=reason;
      this.info=info;
      }
    }
}
