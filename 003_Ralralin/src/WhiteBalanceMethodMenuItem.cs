/*
 * Menu item holding one white balance method and its camera; the method's ToString becomes both
 * the first text and the stored name, which keeps that value even when Text is replaced later.
 */
using System;

namespace Ralralin
{
public class WhiteBalanceMethodMenuItem : GenICameraMenuItem
{
	private WhiteBalanceMethod wbMethod;
	private string wbMethodName;
	public WhiteBalanceMethodMenuItem(WhiteBalanceMethod wbMethod, GenICamera genICamera) : base(genICamera, wbMethod.ToString()) {
		this.wbMethod = wbMethod;
		wbMethodName = wbMethod.ToString();
	}
	public WhiteBalanceMethod WbMethod
	{
		get
		{
			return wbMethod;
		}
	}
	protected override void OnClick(EventArgs e)
	{
		base.OnClick(e);
	}
}
}
