/*
 * Exercises CSagaFile over a memory stream. A value written with a type code is read back only
 * under the same code, and named sections carry a version and are found by name. A section can
 * also open with a password made from a string and a machine address, and only a matching address
 * passes the check.
 */
using System.IO;
using Ralralin.Utility_classes;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class SagaFileTests
	{
		[Fact]
		public void AValueBehindAnotherCodeIsNotRead()
		{
			var stream = new MemoryStream();
			var file = new CSagaFile(stream);
			file.WriteInt((int)VarType.AXIS_TYPE, 2);
			file.WriteShort((int)VarType.DERIV_TYPE, 1);

			stream.Position = 0;
			Assert.Equal(2, file.ReadInt((int)VarType.AXIS_TYPE));
			Assert.Equal(0, file.LastError);

			// The next value is a derivation: asking for an axis fails, and the reader steps back.
			Assert.Equal(0, file.ReadShort((int)VarType.AXIS_TYPE));
			Assert.NotEqual(0, file.LastError);
			// The failed read still moved the position, so stepping back 4 bytes lets the same
			// value be read again under its own code.
			file.Pos -= 4;
			Assert.Equal(1, file.ReadShort((int)VarType.DERIV_TYPE));
		}

		[Fact]
		public void SectionsAreFoundByNameWithTheirVersion()
		{
			var stream = new MemoryStream();
			var file = new CSagaFile(stream);
			file.WriteSection("A", 3, w => w.Write(7));
			file.WriteSection("B", 5, w => w.Write(11));

			Assert.True(file.AdoptSection("B"));
			Assert.Equal(5, file.CurrentSection.Version);
			// The reader starts in section B's body after AdoptSection, so its first Int32 is the
			// 11 written there.
			Assert.Equal(11, file.TimeEventReader().ReadInt32());
			Assert.False(file.AdoptSection("Z"));
		}

		[Fact]
		public void ASectionWrittenForAnotherMachineFailsItsCheck()
		{
			byte[] mac = { 1, 2, 3, 4, 5, 6 }, otherMac = { 6, 5, 4, 3, 2, 1 };
			var stream = new MemoryStream();
			var file = new CSagaFile(stream);
			file.WriteSection("xVideoImages", 1, w =>
			{
				w.Write(CSagaFile.Section.MakePassword("magic", mac));
				w.Write(2);
			});

			Assert.True(file.AdoptSection("xVideoImages"));
			Assert.True(file.CurrentSection.CheckPassword(5, out int count, mac, "magic"));
			Assert.Equal(2, count);

			// The section is adopted again so that the second check reads the password from the
			// start once more.
			Assert.True(file.AdoptSection("xVideoImages"));
			Assert.False(file.CurrentSection.CheckPassword(5, out _, otherMac, "magic"));
		}
	}
}
