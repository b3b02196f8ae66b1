using Microsoft.EntityFrameworkCore;
using Ralralin.DB;

namespace Ralralin.UserControls
{
    /// <summary>
    /// How the tests manager drives the control: editing a stored test or creating one, the test
    /// it is given, and whether an edit is under way.
    /// </summary>
    public partial class TestDefUserControl
    {
        DB.EFcBioModel dbContext;

        /// <summary>A stored test is being edited.</summary>
        public bool EditingMode
        {
            get => _editable && _test != null && _test.TestId != 0;
            set => _editable = value;
        }

        /// <summary>A new test is being defined.</summary>
        public bool CreateMode { get; set; }

        /// <summary>
        /// The test the control was given (read from a file, for instance), shown at once.
        /// </summary>
        public Test FetchedTest
        {
            get => _test;
            set => ShowTest(value, true);
        }

        public bool IsEditing
        {
            get => IsInEdit;
            set => IsInEdit = value;
        }

        /// <summary>
        /// True when the context holds edits of the test not yet saved, or the test is new to it.
        /// </summary>
        private bool HasChanges(Test test)
        {
            EntityState state = GetDbContext().Entry(test).State;
            return state == EntityState.Added || state == EntityState.Modified;
        }
    }
}
