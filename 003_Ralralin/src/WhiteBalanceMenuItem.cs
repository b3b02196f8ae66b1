/*
 * Menu item that, after its Click handlers run, sets the camera's white balance auto mode to its
 * own when the two differ.
 */
using System;

namespace Ralralin
{
public class WhiteBalanceMenuItem : GenICameraMenuItem
{
	private WhiteBalanceModes whiteBalanceMode;
	protected override void OnClick(EventArgs e)
	{
		base.OnClick(e);
		if (genICamera.WhiteBalanceAutoMode!=whiteBalanceMode)
		{
			genICamera.WhiteBalanceAutoMode = whiteBalanceMode;
		}
	}
}
}
