using System.IO;

namespace Ralralin.DocClasses.Markers_Classes
{
	/// <summary>
	/// A stick between two markers (a third one marks its orientation): the XML names, the ends
	/// as markers, and the binary form GetFrom reads.
	/// </summary>
	public partial class Baton
	{
		public const string XmlNS_Baton = "";
		public const string XmlAtt_em_Numero_1 = "Num1";
		public const string XmlAtt_em_Numero_2 = "Num2";
		public const string XmlAtt_em_Numero_3 = "Num3";
		public const string XmlAtt_em_Nom_1 = "Name1";
		public const string XmlAtt_em_Nom_2 = "Name2";
		public const string XmlAtt_em_Nom_3 = "Name3";
		public const string XmlAtt_em_Color = "Color";
		public const string XmlAtt_em_CompressScale = "CompressScale";
		public const string XmlAtt_em_ExpandScale = "ExpandScale";

		/// <summary>
		/// The marker at one end of the stick (Marker.LocationStart or Marker.LocationEnd).
		/// </summary>
		public Marker GetLocation(int location)
		{
			return location == Marker.LocationStart ? new Marker(_number1, _name1) : new Marker(_number2, _name2);
		}

		public void PutTo(BinaryWriter bWriter)
		{
			bWriter.Write(_name ?? "");
			bWriter.Write(_number1);
			bWriter.Write(_number2);
			bWriter.Write(_number3);
			bWriter.Write(_name1 ?? "");
			bWriter.Write(_name2 ?? "");
			bWriter.Write(_name3 ?? "");
			bWriter.Write(_visible ? _flags | kVisibleBaton : _flags & ~kVisibleBaton);
			bWriter.Write(_color.ToArgb());
			bWriter.Write(_proxiScale);
			bWriter.Write(_distantScale);
		}

		/// <summary>
		/// The stick's name, else the names of the markers it joins.
		/// </summary>
		public override string ToString()
		{
			return string.IsNullOrEmpty(_name) ? _name1 + " - " + _name2 : _name;
		}
	}
}
