namespace Ralralin.Document_Forms.Microstrain
{
	/// <summary>Told of each node address that a node search tries; answers false to end the search.</summary>
	public delegate bool TestNodeDlg(ushort nodeAddress);

	/// <summary>Told how many of the nodes being stopped have stopped.</summary>
	public delegate void StopNodesProgressDlg(int stoppedCount, int nodesCount);

	/// <summary>The base station's buffer of received bytes, kept in a ring.</summary>
	public class CircularBuffer
	{
	}
}
