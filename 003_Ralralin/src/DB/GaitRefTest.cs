using System.ComponentModel.DataAnnotations;

namespace Ralralin.DB
{
    /// <summary>
    /// This class is used for gait references which are only made with a certain
    /// test.
    /// </summary>
    public class GaitRefTest
    {


        /// <summary>
        /// Together with the test id this forms a composite key, so one gait reference can be
        /// linked to a given test only once.
        /// </summary>
        [Required, Key]
        public int GaitReference_Id { get; set; }

        [Required, Key]
        public int Test_Id { get; set; }

        /// <summary>
        /// Navigation properties are virtual so Entity Framework can load them lazily through
        /// proxies.
        /// </summary>
        public virtual Test Test { get; set; }

        public virtual GaitReference GaitReference { get; set; }

        /// <summary>
        /// Constructor for the purpose of entity framework only. Do not use.
        /// </summary>
        protected GaitRefTest() { }
        /// <summary>
        /// Do not use. Constructor for entity framework only and this class will not work without Entity framework.
        /// </summary>
        /// <returns>Null</returns>
        public static GaitRefTest CreateGaitRefTestUnsafe()
        {
            // Always returns null; real instances come from the constructor or from Entity
            // Framework materialization.
            return null;
        }
        /// <summary>
        /// This is the constructor for the class. It links a gait reference with a test.
        /// </summary>
        /// <param name="gaitreference_id">The id of the gait reference</param>
        /// <param name="test_id">The id of the test</param>
        /// <param name="test">The linked test</param>
        /// <param name="gaitreference">The linked gait reference</param>
        public GaitRefTest(int gaitreference_id, int test_id, Test test, GaitReference gaitreference)
        {
            // The ids and the navigation objects are stored independently, so nothing here keeps
            // the ids in step with the objects that are passed in.
            Test_Id = test_id;
            GaitReference_Id = gaitreference_id;
            this.Test = test;
            this.GaitReference = gaitreference;
        }

        public static GaitRefTest Create(int gaitreference_id, int test_id, Test test, GaitReference gaitreference)
        {
            // Only wraps the constructor; the new link is not added to any context.
            return new GaitRefTest(gaitreference_id, test_id, test, gaitreference);
        }
    }
}
