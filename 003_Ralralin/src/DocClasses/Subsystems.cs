namespace Ralralin.DocClasses
{
	/// <summary>
	/// Where a test's attached documents are stored: in the database (BLOB), in files of the
	/// shared storage (File), or left in the file system where they are (FileSystem).
	/// </summary>
	public enum Subsystems
	{
		BLOB,
		File,
		FileSystem,
	}
}
