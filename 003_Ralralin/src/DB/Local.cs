using System.IO;
using System.Text.RegularExpressions;

namespace Ralralin.DB
{
    /// <summary>What was done to a row, for the database log.</summary>
    public enum LogType
    {
        Insert,
        Modify
    }

    /// <summary>How active the subject is day to day.</summary>
    public enum RDailyActivity
    {
        Sedentary,
        VeryLowActivity,
        LowActivity,
        ModerateActivity,
        HighActivity,
        VeryHighActivity
    }

    /// <summary>The subject's position during the test.</summary>
    public enum VerticalPosition
    {
        SupinePosition,
        SittingPosition,
        StandingPosition
    }

    /// <summary>Whether the test is the subject's first or a later one.</summary>
    public enum QuantityTest
    {
        FirstTest,
        SubsequentTest
    }

    /// <summary>Messages shown about the database.</summary>
    public enum MsgID
    {
        SaveChanges
    }

    /// <summary>
    /// Whether a test can be stored: it needs a patient and a date.
    /// </summary>
    public static class Validations
    {
        public class Result
        {
            public bool HasErrors { get; set; }
            public string Message { get; set; }
        }

        public static Result ValidateTest(Test test)
        {
            if (test?.Patient == null)
                return new Result { HasErrors = true, Message = "The test has no patient." };
            if (test.DateTimeCreation == default(System.DateTime))
                return new Result { HasErrors = true, Message = "The test has no date." };
            return new Result();
        }
    }
}

namespace Ralralin.DB.Local
{
    /// <summary>
    /// The texts of the database's values in the user's language.
    /// </summary>
    public static class RTranslation
    {
        /// <summary>
        /// The translation of an enumeration value ("db_SittingPosition"), otherwise its name in
        /// words ("Sitting Position").
        /// </summary>
        public static string GetDataEnum(System.Enum value)
        {
            string text = null;
            try
            {
                text = Properties.Resources.ResourceManager.GetString("db_" + value);
            }
            catch (System.Resources.MissingManifestResourceException)
            {
            }
            return string.IsNullOrEmpty(text) ? Regex.Replace(value.ToString(), "(?<=[a-z0-9])(?=[A-Z])", " ") : text;
        }
    }

    /// <summary>
    /// The user's settings for the database's files.
    /// </summary>
    public class UserConfig
    {
        /// <summary>The folder test photos are kept in, beside the database's blobs.</summary>
        public string PhotoPath => Path.Combine(DBSetupForm.DBSettings.DatabaseBlobsFolder ?? "", "Photos");

        public static UserConfig GetUserConfig() => new UserConfig();
    }
}
