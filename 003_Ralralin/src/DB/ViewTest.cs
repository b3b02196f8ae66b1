using System.ComponentModel.DataAnnotations;

namespace Ralralin.DB
{
    /// <summary>
    /// This class is used for about which tests are associated with which
    /// views
    /// </summary>
    public class ViewTest
    {
        /// <summary>
        /// The id of the View.
        /// </summary>
        [Key, Required]
        public int View_Id { get; set; }
        /// <summary>
        /// THe id of the associated test
        /// </summary>
        [Key, Required]
        public int Test_Id { get; set; }
        /// <summary>
        /// Gets or sets the actual test linked
        /// </summary>
        public virtual Test Test { get; set; }
        /// <summary>
        /// Gets or sets the actual view linked
        /// </summary>
        public virtual View View { get; set; }


        /// <summary>
        /// Constructor for the purpose of entity framework only. Do not use.
        /// </summary>
        protected ViewTest() { }
        /// <summary>
        /// Do not use. Constructor for entity framework only and this class will not work without Entity framework.
        /// </summary>
        /// <returns>Null</returns>
        public static ViewTest CreateViewTestUnsafe()
        {
            // Always returns null; Entity Framework uses the protected constructor instead.
            return null;
        }
        /// <summary>
        /// This is the constructor for the class. It links a view with a test.
        /// </summary>
        /// <param name="view_id">The id of the view</param>
        /// <param name="test_id">The id of the test</param>
        /// <param name="test">The linked test</param>
        /// <param name="view">The linked view</param>
        public ViewTest(int view_id, int test_id, Test test, View view)
        {
            // The ids are taken from the objects, so the view_id and test_id arguments are never
            // used; a null test or view throws here.
            this.Test = test;
            this.Test_Id = test.TestId;
            this.View = view;
            // For a view that has not been saved yet, ViewId is still 0, so the stored key is 0
            // until the view is saved.
            this.View_Id = view.ViewId;
        }

        /// <summary>
        /// This is a factory block
        /// </summary>
        /// <param name="view_id">The id of the view</param>
        /// <param name="test_id">The id of the test</param>
        /// <param name="test">The linked test</param>
        /// <param name="view">The linked view</param>
        public static ViewTest Create(int view_id, int test_id, Test test, View view)
        {
            // The id arguments are passed along but have no effect, because the constructor reads
            // the ids from the objects.
            return new ViewTest(view_id, test_id, test, view);
        }
    }
}
