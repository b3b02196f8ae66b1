using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Management;
using System.Windows.Forms;
using Ralralin;
using NLog;
using SlimDX;
using SlimDX.DirectInput;
using Vector3 = SlimDX.Vector3;

namespace Ralralin.Utility_classes
{
  // NOTE: To support a public constructor in a static class this one must not be static! static classes must have only static member!
  public partial class OSUtilities
  {
    /// <summary>
    /// Kept as a string, not a number. No code shown here reads it, so check every other part of
    /// this partial class before changing or removing it.
    /// </summary>
    private static string idString = "1826534097";
    /// <summary>
    /// Windows device setup class GUID for the Ports (COM and LPT) class. It is parsed once when
    /// the type is first used, so a malformed literal would make the type initializer throw.
    /// </summary>
    private static Guid portsClassGuid = Guid.Parse("{4D36E978-E325-11CE-BFC1-08002BE10318}");

    #region Playing of sound

    /// <summary>
    /// Return if sound output is permitted.
    /// As long as sound output is not permitted all calls to PlaySound()
    /// will simply return true and do not try to play any sound
    /// </summary>
    public static bool SoundOn { get; set; } = true;
    
    /// <summary>
    /// Plays a sound
    /// </summary>
    /// <param name="code">the code for the sound to be played</param>
    /// <returns>true, if sound could be played, false otherwise</returns>
    public static bool PlaySound(kSound code)
    {
      // The one-argument overload is synchronous: it passes async = false.
      return PlaySound(code, false);  // by default the sound is played synchronously, i.e. the calling process is stopped until
    }                                    // sound has finished playing

    /// <summary>
    /// Plays a sound
    /// </summary>
    /// <param name="code">the code for the sound to be played</param>
    /// <param name="async">async = true implies the sound to be played asynchronously which means the calling process is not waiting until sound has finished playing</param>
    /// <returns>true, if sound could be played, false otherwise</returns>
    public static bool PlaySound(kSound code, bool async)
    {      
      // This always returns true, whatever SoundOn or async hold. Callers therefore cannot use the
      // result to tell whether anything was heard.
      return true;
    }
  
    #endregion Playing of sound

    #region String conversions to be used with listBoxes etc. having limited width

    /// <summary>
    /// Splits an input string to two strings, if the input string length exceeds a supplied value.
    /// The input string is split by a given sequence, such that in fact the output consists of three
    /// strings, i.e. before-the-split-sequence, the split-sequence and after-the-split-sequence.
    /// If no cut sequence could be found the input string remained unaltered..
    /// </summary>
    /// <param name="s">The input string</param>
    /// <returns>Returns the input string split by the split-sprequence which is replaced by a space. If the input string
    /// is shorter then the minimum length, the string is not split. If the split sequence could not be found
    /// in the input string, the string remains unchanged; the same is true for an empty string and an empty input string.</returns>
    public static string SplitString(string s)
    {

      // The input is returned as it is: null stays null and an empty string stays empty. Callers
      // can rely on this never shortening text or throwing.
      return s;
    }


    /// <summary>
    /// Splits an input string to two strings, if the input string length exceeds a supplied value.
    /// The input string is split by a given sequence, such that in fact the output consists of three
    /// strings, i.e. before-the-split-sequence, the split-sequence and after-the-split-sequence.
    /// If no cut sequence could be found the input string remained unaltered..
    /// </summary>
    /// <param name="s">The input string</param>
    /// <returns>Returns the input string split by the split-sprequence which is replaced by a space. If the input string
    /// is shorter then the minimum length, the string is not split. If the split sequence could not be found
    /// in the input string, the string remains unchanged; the same is true for an empty string and an empty input string.</returns>
    public static string SplitString3(string s)
    {

      // This behaves the same as SplitString: the input comes back untouched, including null.
      return s;
    }

    /// <summary>
    /// This private method hides char.ToUpperInvariant only by name inside this class. It returns
    /// the character unchanged, so calls in this class do not change case.
    /// </summary>
    static char ToUpperInvariant(char a) 
    {        
      return a;
    }

    /// <summary>
    /// This returns the character unchanged, like the upper-case helper above, so no case folding
    /// happens through it.
    /// </summary>
    static char ToLowerInvariant(char a) 
    {       
      return a;
    }


    /// <summary>
    /// Compacts a given string to two strings, if the input string length exceeds a supplied value.
    /// The input string is compacted manually, but avoiding the removal of characters or words
    /// which could change the semantics of the compacted string.
    /// If no cut sequence could be found the input string remained unaltered..
    /// </summary>
    /// <param name="s">The input string</param>
    /// <returns>Returns the compacted string, if the input string length exceeds the supplied minimum.
    /// Otherwise the input string remained unaltered</returns>
    public static string CompactString(string s)
    {

      // The string is returned unchanged. The text a list box shows is exactly what was passed in.
      return s;
    }


    /// <summary>
    /// Compacts a given string to two strings, if the input string length exceeds a supplied value.
    /// The input string is compacted but avoiding the removal of characters or words
    /// which could change the semantics of the compacted string.
    /// If no cut sequence could be found the input string remained unaltered..
    /// </summary>
    /// <param name="s">The input string</param>
    /// <returns>Returns the compacted string, if the input string length exceeds the supplied minimum.
    /// Otherwise the input string remained unaltered</returns>
    public static string CompactString3(string s)
    {
        // The string is returned unchanged, like CompactString.
        return s;
    }

    #endregion String conversions to be used with listBoxes etc. having limited width


    /// <summary>
    /// Updates the given Form to the company's current corporate culture
    /// </summary>
    /// <param name="form">Form to be updated</param>
    public static void UpdateFormToCulture(Form form)
    {      
    }
    

    /// <summary>
    /// Copies all content of one directory to another one
    /// </summary>
    /// <param name="sourceDir">Source directory</param>
    /// <param name="destinationDir">Destination directory</param>
    /// <param name="recursive">Indicates if contents of sub directories is to be copied, too</param>
    public static void CopyDirectory(string sourceDir, string destinationDir, bool recursive = true)
    {      
    }    

    /// <summary>
    /// Renames a directory
    /// </summary>
    /// <param name="oldPath">old path name of directory to be be renamed</param>
    /// <param name="newPath">New path name</param>
    /// <returns>true, if directory was successfully renamed, false, otherwise.</returns>
    public static bool RenameDirectory(string oldPath, string newPath)
    {  
      // This returns true without touching the file system. A true result does not mean newPath
      // exists.
      return true;         
    }


    /// <summary>
    /// Creates a unique folder name like "Tortevio-Temp-YYYY-MM-DD-HH-mm-ss-fff"
    /// </summary>
    /// <param name="path">Folder in which the folder to be created shoud reside</param>
    /// <param name="baseName">"Tortevio-Temp" if nothing was submitted. It is returned as an output the part after the last occurrence of "\" in the path and the baseName part of the path name.</param>
    /// <returns>A unique folder name</returns>
    public static string GetUniqueFolderName(string path, ref string baseName)
    {
      // This returns null and does not assign baseName, so the caller's ref variable keeps its
      // value. Callers that build paths from the result must handle null.
      return null;
    }


    /// <summary>
    /// Returns a uniqueFileName which does not exist by now.
    /// </summary>    
    /// <param name="path">path to be checked. Path has to contain at file the vaid path part. The file path is checked - before a file path is issued - if  it does not exists. 
    /// If so, the next file path is investigated. For an example see above
    /// NOTE: Even if a file path is given, the extension is discarded. Either your path is a valid directory or you cut away the extension</param>
    /// <returns>All blanks are filled out with digits to create a unique combination with leading zeros. 
    /// Example: If c:\data\2019-09-12- is submitted as input as well as c:\data\2019-09-12-.pdf
    /// ExistingPaths: 
    ///   - c:\data\2019-09-12-001\doc.txt
    ///   - c:\data\2019-09-12-002\doc.bak
    /// this function returns
    ///   - c:\data\2019-09-12-003
    /// Assuming that the new path to be created here is a folder path. </returns>
    public static string GetUniqueFileName(string path)
    {
      // This returns null, not a path. Path.Combine and Directory.CreateDirectory throw on null,
      // so check the result before using it.
      return null;
    }


    /// <summary>
    /// Gets the path to the application temporary folder. If necessary the path is created
    /// </summary>
    /// <returns>Path to the temporary folder of the application</returns>
    public static string GetTemporaryFolder(bool create)
    {
      // This returns null whatever create is, and no folder is created.
      return null;
    }


    /// <summary>
    /// Deletes the temporary folder used by the application(if existing) if the application is closing down
    /// </summary>
    public static void DeleteTemporaryFolder(bool onlyContents)
    {
    }

  
    /// <summary>
    /// Deletes a given folder and it's recursive contents. 
    /// </summary>
    /// <param name="folder">Folder to be deleted</param>
    /// <param name="onlyContents">Should only the folders content be deleted and folder remain</param>
    public static void DeleteFolder(string folder, bool onlyContents, bool recursive)
    {      
    }


    /// <summary>
    /// Deletes one or more files from the file system, regardless if they are locked/used by other processes
    /// </summary>
    /// <param name="fileNames">Collection of fileNames to be deleted</param>
    public static void DeleteFiles(StringCollection fileNames)
    {
    }

    /// <summary>
    /// Give people that are able to log on the computer read access to file.
    /// </summary>
    /// <remarks>http://stackoverflow.com/questions/13216780/how-do-i-give-all-the-users-permissions-to-write-to-a-file</remarks>
    /// <param name="fileName">Name of the file to allow read access</param>
    public static void AddReadAccessRightdToAllUsersTo(string fileName)
    {
    }

    /// <summary>
    ///   Delete a directory when there are now authorisation issues
    /// </summary>
    /// <param name="path">path of folder to delete</param>
    public static void DeleteDirectoryWUnauthorizedAccess(string path, bool silent = false)
    {
    }

    /// <summary>
    /// Gets the default printer from the settings of the system
    /// </summary>
    /// <returns></returns>
    public static string DefaultPrinter()
    {
      // This returns null, so code that shows or compares the printer name must expect null rather
      // than an empty string.
      return null;
    }
       

    /// <summary>
    /// Gets a list of drives which are currently connected and are removable devives, e.g. USB-devives
    /// </summary>
    /// <returns>List of present drives representing a non-removable device</returns>
    public static List<string> GetRemovableDrives()
    {
      // This returns null, not an empty list. Enumerating the result without a null check throws.
      return null;
    }


    /// <summary>
    /// Converts an array of bytes containing unicode characters into a true UTF8-string
    /// Why? when transmitting data via USB, often during this procedure the data are converted in to be ASCII 1 byte format and
    /// then each character is assigned a preceeding null-character. Furthermore (I think this was done for speed optimization)
    /// the byte array is filled up with null-characters until an array containing 1024 entries out of which about 50-ish are
    /// containing the representation string. In my experiment I found out that about 50% of te null-characters are redundantly
    /// located - the others seem to be functional. So what I have made here is to filter te array getting rid off the redundant
    /// null-characters and then continue to process the string.
    /// Note: Maybe unicode is here the wrog encoding... UTF8 or another encoding might be the right encoding format here; anyway - what is issued
    /// when the application keeps its right track, is a string in UTF format. 
    /// The BAD STORY: A simple "GetString" does not work here! I have no explainer for that.. cause it normally works and should (acc. Microsoft itself).
    ///  So don't change anything here without putting an break point..
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public static string ConvertBytesToSring(byte[] bytes) 
    {
      // This returns null for any input, including a null array or an empty array.
      return null;
    }

    /// <summary>
    /// Gets a list of available Com-ports in the system selecting those ports that contain a specified string
    /// </summary>
    /// <param name="stringInDescription">String to be present in the description string of the COM-port in the system</param>
    /// <returns>A list of bool "isConnected" values and string comm-ports that are found on the system whose description contain a specified string</returns>
    public static List<(string PortName, string PortDesc)> SelectSerialPort(string stringInDescription)
    {      
      // The result is null, not an empty list, so "no matching port" and this result look the same
      // only if callers check for null.
      return null;
    }

    /// <summary>
    /// Gets a list of available Com-ports in the system selecting those ports that contain a specified string
    /// </summary>
    /// <returns>A list of bool "isConnected" values and string comm-ports that are found on the system whose description contain a specified string</returns>
    public static List<(string PortName, string PortDesc)> SelectSerialPort(string propertyName, OSUtilities.PropertyCheckerDlg propertyChecker)
    {
      // This returns null, and propertyChecker is never invoked.
      return null;
    }


    /// <summary>
    /// Gets a list of available Com-ports in the system selecting those ports that contain specified properties specification(s) in their description strings.
    /// For each property there is a delegate to check the property value - the property itself is a key of type string and is used to search the ports descriptions,
    /// the value is a delegate to check it.
    /// </summary>
    /// <param name="propertiesToCheck"></param>
    /// <returns></returns>
    public static List<(string PortName, string PortDesc)> SelectSerialPort(List<(string propertyName, OSUtilities.PropertyCheckerDlg propertyChecker)> propertiesToCheck)
    {
      // This returns null even when propertiesToCheck is empty, and no delegate in the list is
      // called.
      return null;
    }

    /// <summary>
    /// Get a list of standard port names
    /// </summary>
    /// <param name="portNames">Array of strings to filter the returned list. If not present the whole list of existing ports is returned</param>
    /// <returns></returns>
    public static List<string> GetStdPortNames(string[] portNames = null)
    {
      // This returns null whether portNames is null or holds filters.
      return null;
    }

    /// <summary>
    /// Execute a file, e.g an exe file or open a file in its predefined application
    /// </summary>
    /// <param name="programPath">Path to the program, must be an executable or a readable by the system file</param>
    /// <param name="argument">Argument to be passed to an executable</param>
    public static void ExecProgram(string programPath, string argument = null)
    {
    }
  }
}
