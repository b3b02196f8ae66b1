/*
 * Keeps four software level codes and one product code as strings; as static fields rather than
 * constants, any code can reassign them at run time.
 */
using System.Windows;
using System.Windows.Forms;
using IxlaLix;
using Ralralin.Application_classes;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Ralralin.Application_Forms;

namespace Ralralin.Application_classes
{
	public struct BioSoftware
	{
		public static string SoftL0Code = "20";
		public static string SoftL1Code = "21";
		public static string SoftL2Code = "22";
		public static string SoftL3Code = "23";

		public static string QuantiGaitCode = "30";
    }
}
