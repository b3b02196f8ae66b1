namespace Ralralin.UserControls
{
    /// <summary>
    /// Kinds of user control in the patient and test management screens.
    /// </summary>
    public enum BioUserControlTypes { ReferentUserControl, PatientUserControl, TestsManagerUserControl, TestUserControl, ptVideoForm, ptTestsMngrForm }

    // Events du PatientListManager
    public enum PatientEventKind { create, open, close, delete, showPatients }

    /// <summary>
    /// Column enums are listed in their declared order. Reordering them shifts their numeric
    /// values.
    /// </summary>
    public enum ReferentColumns { FirstName, LastName, Profession, Organization }

    public enum PatientColumns { FirstName, LastName, BirthDate, Age, Category, Country, TestCount }

    /// <summary>
    /// Person roles.
    /// </summary>
    public enum PersonsTypes { Patient, Operator }

    // Events du TestListManager
    // closed etant envoyé par la UserControl corresondante.
    public enum TestEventKinds { create, open, close, delete, showTests, loadingStarting, loadingEnded, Open = open }

    /// <summary>
    /// TestColumns lists the columns available in the test list.
    /// </summary>
    public enum TestColumns
    {
        TestId, Patient, Reference, DateTimeCreation, TestTypeName, VideoCount, BTs, ADs, PFs, Markers3DCount, Markers2DCount,
        LeftSupportCount, RightSupportCount, AddDocCount
    }
}
