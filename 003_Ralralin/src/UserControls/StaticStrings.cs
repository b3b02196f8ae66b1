/*
 * Fixed English message texts for the tests manager. They are kept as `const`, so each assembly
 * that uses one compiles the value in and must be rebuilt to pick up a change.
 */
namespace Ralralin.UserControls
{
    /// <summary>
    /// Messages of the tests manager.
    /// </summary>
    public static class StaticStrings
    {
        public const string Info = "Info";
        public const string OperationFailed = "The operation failed";
        public const string Select2TestsMinimum = "Select at least two tests to compare them.";
        public const string NoValidPatientSelectedForImport = "No valid patient is selected: the tests are imported for the first patient found.";
        public const string cantImportExternalTestInLocalDB = "Tests from outside the tests folder can't be imported into this database.";
    }
}
