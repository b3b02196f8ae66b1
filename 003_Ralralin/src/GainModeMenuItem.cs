/*
 * Menu item that, once clicked, gives the camera the item's gain auto mode, writing it only when
 * the two differ.
 */
using System;

namespace Ralralin
{
public class GainModeMenuItem : GenICameraMenuItem
{
	private GainAutoModes gainAutoMode;
	protected override void OnClick(EventArgs e)
	{
		base.OnClick(e);
		if (genICamera.GainAutoMode!=gainAutoMode)
		{
			genICamera.GainAutoMode = gainAutoMode;
		}
	}
}
}
