/*
 * Describes a white balance method by three read-only numeric parameters and compares methods by
 * those values.
 */
using Ralralin.Localisation;

namespace Ralralin
{
public class UeyeWhiteBalanceMethod : WhiteBalanceMethod
{
	public UeyeWhiteBalanceMethod() {
		Text = Strings.J9IsB5YW9;
		Parameters.Add(new Ralralin.UserControls.NumberParameterReadOnly(Strings.blVsF5Yt1, 0, 1));
		Parameters.Add(new Ralralin.UserControls.NumberParameterReadOnly(Strings.I39s3e6Q0, 1, 3));
		Parameters.Add(new Ralralin.UserControls.NumberParameterReadOnly(Strings.leXs2K8n2, 768, 777));
	}
	/// <summary>
	/// Factory-marked variant: its text joins localized pieces, the one chosen by hardware, the
	/// algorithm description and the model number. Each parameter keeps the third argument used in
	/// the default constructor; only the value changes, hardware becoming 1 or 0.
	/// </summary>
	public UeyeWhiteBalanceMethod(bool hardware, int algorithm, int model) {
		isFactory = true;
		Text = Strings.OB9sm1V65+(hardware ? Strings.HOJs6gN26 : Strings.zHDsiBId8)+". "+AlgorithmDescription(algorithm)+"; "+Strings.bPmskbKU6+model;
		Parameters.Add(new Ralralin.UserControls.NumberParameterReadOnly(Strings.blVsF5Yt1, (hardware ? 1 : 0), 1));
		Parameters.Add(new Ralralin.UserControls.NumberParameterReadOnly(Strings.I39s3e6Q0, algorithm, 3));
		Parameters.Add(new Ralralin.UserControls.NumberParameterReadOnly(Strings.leXs2K8n2, model, 777));
	}
	/// <summary>
	/// Returns fixed text when either of two localized strings is null; only otherwise is the
	/// algorithm number used, appended to a localized prefix.
	/// </summary>
	private string AlgorithmDescription(int algorithm)
	{
		if (Strings.AHmsF3Ldj==null)
		{
			return "callback function";
		}
		else if (Strings.ANNTmwuWt==null)
		{
			return "autoWhiteBalance fucntion";
		}
		else
		{
			return Strings.ZOoYfSgSU+algorithm;
		}
	}
	/// <summary>
	/// True only for another UeyeWhiteBalanceMethod whose three parameter values all match; null or
	/// any other type gives false.
	/// </summary>
	public override bool Equivalent(WhiteBalanceMethod wbMethod)
	{
		bool equivalent = false;
		UeyeWhiteBalanceMethod other = wbMethod as UeyeWhiteBalanceMethod;
		if (other!=null)
		{
			equivalent = GetValue(Strings.blVsF5Yt1)==other.GetValue(Strings.blVsF5Yt1);
			equivalent &= GetValue(Strings.I39s3e6Q0)==other.GetValue(Strings.I39s3e6Q0);
			equivalent &= GetValue(Strings.leXs2K8n2)==other.GetValue(Strings.leXs2K8n2);
		}
		return equivalent;
	}
}
}
