/*
 * Loads contraction databases from inline XML, saves them to the default file and loads that file
 * again. The test checks that the reload selects the named database and keeps its stance and
 * contraction intervals. The default file is deleted afterwards.
 */
using System.IO;
using System.Xml;
using Ralralin.DocClasses.TimeEventClasses;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class EmgContractionsDatabaseTests
    {
        /// <summary>
        /// Two databases: a Sample Center one with one muscle and two contraction intervals, and an
        /// Other one with none.
        /// </summary>
        const string Xml =
            "<EmgContractionsDatabases>" +
            "<EmgContractionsDatabase type='Sample Center' name='Sample Center' stance='0.6'>" +
            "<MuscleContractions Muscle='Tibialis anterior' Comment='swing'><Contraction Start='0' End='0.12' /><Contraction Start='0.56' End='1' /></MuscleContractions>" +
            "</EmgContractionsDatabase>" +
            "<EmgContractionsDatabase type='Other' name='Other' stance='0.5' />" +
            "</EmgContractionsDatabases>";

        [Fact]
        public void DatabasesSavedToTheirDefaultFileLoadBackAndTheNamedOneIsSelected()
        {
            using (var reader = XmlReader.Create(new StringReader(Xml)))
            {
                // The reader must sit on the root element before LoadSettings reads it.
                reader.MoveToContent();
                EmgContractionsDatabase.LoadSettings(reader);
            }
            try
            {
                EmgContractionsDatabase.SaveDefaultEmgContractionsDatabases();

                EmgContractionsDbEventArgs selected = null;
                System.EventHandler<EmgContractionsDbEventArgs> handler = (s, e) => selected = e;
                // The handler is attached only around the reload, so selected captures the
                // selection made by that load.
                EmgContractionsDatabase.SelectedEmgDatabaseChanged += handler;
                EmgContractionsDatabase.LoadDefaultEmgContractionsDatabases();
                EmgContractionsDatabase.SelectedEmgDatabaseChanged -= handler;

                // the table of another type is not kept
                var db = Assert.Single(EmgContractionsDatabase.Databases);
                Assert.Same(db, selected.SelectedDatabase);
                Assert.Equal(0.6f, db.Stance);
                var muscle = Assert.Single(db.MuscleContractionsList);
                Assert.Equal("Tibialis anterior", muscle.Muscle);
                // Each contraction reads back as a (start, end) pair of floats, in file order.
                Assert.Equal(new[] { (0f, 0.12f), (0.56f, 1f) }, muscle.Contractions.ToArray());
            }
            finally
            {
                // The default file is removed so later runs start without it.
                File.Delete(EmgContractionsDatabase.DefaultDatabasesFileName);
            }
        }
    }
}
