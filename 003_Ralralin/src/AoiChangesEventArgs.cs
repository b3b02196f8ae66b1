/*
 * Event data naming a camera plus either an individualized-AOI flag or an AOI rectangle; each
 * constructor sets only one of the two, and the other keeps its default.
 */
using System;
using System.Drawing;

namespace Ralralin
{
public class AoiChangesEventArgs : EventArgs
{
	public GenICamera GenICamera;
	public bool AoiIndividualized;
	public Rectangle AOI;
	public AoiChangesEventArgs(GenICamera genICamera, bool aoiIndividualized) {
		GenICamera = genICamera;
		AoiIndividualized = aoiIndividualized;
	}
	public AoiChangesEventArgs(GenICamera genICamera, Rectangle aoi) {
		GenICamera = genICamera;
		AOI = aoi;
	}
}
}
