using Ralralin.Properties;
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace Ralralin.Utility_classes
{
    /// <summary>
    /// Shows message boxes and looks up localized strings; the resource managers are shared by all
    /// callers.
    /// </summary>
    public class MessageUtilities
    {
        private static ResourceManager planVarGraphResources;
        private static ResourceManager errorMessagesResources;
        private static ResourceManager infoDocResources;
        private static ResourceManager specialFilesResources;
        private static ResourceManager mobiEmgWLErrResources;
        private static ResourceManager saga3rtResources;

        /// <summary>
        /// Runs once, before the first use of any member. If it throws, the type cannot be used for
        /// the rest of the process: every later access raises TypeInitializationException.
        /// </summary>
        static MessageUtilities()
        {
            // The base names must match the embedded resource names, default namespace plus folder
            // plus file name. A wrong name fails only at the first lookup, with
            // MissingManifestResourceException, not here. GetExecutingAssembly means the resources
            // must be embedded in this assembly, not in the caller's.
            planVarGraphResources = new ResourceManager("Ralralin.Ressources.PlanVarGraph", Assembly.GetExecutingAssembly());
            errorMessagesResources = new ResourceManager("Ralralin.Ressources.ErrorMessages", Assembly.GetExecutingAssembly());
            infoDocResources = new ResourceManager("Ralralin.Ressources.InfoDoc", Assembly.GetExecutingAssembly());
            specialFilesResources = new ResourceManager("Ralralin.Ressources.SpecialFiles", Assembly.GetExecutingAssembly());
            mobiEmgWLErrResources = new ResourceManager("Ralralin.Ressources.MobiEmgWLErr", Assembly.GetExecutingAssembly());
            saga3rtResources = new ResourceManager("Ralralin.Ressources.Saga3rt", Assembly.GetExecutingAssembly());
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// displays the exception as a debug message
        /// </summary>
        /// <param name="excep"></param>
        /// <param name="alwaysDisplay"></param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ShowDebugMessage(Exception excep, bool alwaysDisplay = false)
        {
            System.Diagnostics.Debug.WriteLine(excep);
            if (alwaysDisplay)
                MessageBox.Show(excep.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// displays an error message from Type.ErrorMessages resource with the string "stringCode"
        /// </summary>
        /// <param name="errMessCode"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DialogResult ShowError(string errMessCode)
        {
            return ShowError(CategoryMess.ErrorMess, errMessCode, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// displays an error message from Type.ErrorMessages resource with the strings "errTitleCode" and "errMessCode"
        /// </summary>
        /// <param name="errTitleCode"></param>
        /// <param name="errMessCode"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DialogResult ShowError(string errTitleCode, string errMessCode)
        {
            return ShowError(errTitleCode, errMessCode, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The info string comes in addition to the looked-up message, for details known only at
        /// run time.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DialogResult ShowError(string errTitleCode, string errMessCode, string info)
        {
            return MessageBox.Show(GetString(errMessCode) + "\n" + info, GetString(errTitleCode), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// displays the message of an exception under the title "errTitleCode"
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DialogResult ShowError(string errTitleCode, Exception excep)
        {
            return MessageBox.Show(excep.Message, GetString(errTitleCode) ?? errTitleCode, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// displays an error message from Type.ErrorMessages resource with the strings "titleCode" and "messCode"
        /// </summary>
        /// <param name="errTitleCode"></param>
        /// <param name="errMessCode"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DialogResult ShowError(string errTitleCode, string errMessCode, MessageBoxIcon icon)
        {
            return ShowError(errTitleCode, errMessCode, MessageBoxButtons.OK, icon);
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// displays an error message from Type.ErrorMessages resource with the strings "titleCode" and "messCode"
        /// the buttons and the icon can be specified
        /// </summary>
        /// <param name="errTitleCode"></param>
        /// <param name="errMessCode"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DialogResult ShowError(string errTitleCode, string errMessCode, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(GetString(errMessCode), GetString(errTitleCode), buttons, icon);
        }


        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// displays an error message from Type.ErrorMessages resource with the strings "titleCode" and "messCode"
        /// the buttons and the icon can be specified - the strings takes a parameter
        /// </summary>
        /// <param name="errTitleCode"></param>
        /// <param name="errMessCode"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DialogResult ShowError(string errTitleCode, string errMessCode, string param, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(string.Format(GetString(errMessCode) ?? errMessCode, param), GetString(errTitleCode), buttons, icon);
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// displays an error message from Type.ErrorMessages resource with the strings "titleCode" and "messCode"
        /// the buttons and the icon can be specified - the strings takes a parameter
        /// </summary>
        /// <param name="titleCode"></param>
        /// <param name="messCode"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DialogResult ShowMessage(Form owner, string titleCode, string messCode, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // owner makes the box modal to that form; unlike the ShowError overloads, here the
            // title and message are both codes to look up.
            return MessageBox.Show(owner, GetString(messCode), GetString(titleCode), buttons, icon);
        }

        /// <summary>
        /// displays an error message from Type.ErrorMessages resource with the strings "titleCode" and "messCode"
        /// the buttons and the icon can be specified - the strings takes a parameter
        /// </summary>
        /// <param name="errTitleCode"></param>
        /// <param name="errMessCode"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DialogResult ShowMessage(Form owner, string errTitleCode, string errMessCode, string[] parameters, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Each entry of parameters fills the placeholder of the same index in the looked-up
            // message.
            return MessageBox.Show(owner, string.Format(GetString(errMessCode) ?? errMessCode, parameters), GetString(errTitleCode), buttons, icon);
        }


        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// displays an error message - the string is given
        /// the buttons and the icon can be specified
        /// </summary>
        /// <param name="message"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DialogResult ShowError(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The message is shown as given, with no resource lookup.
            return MessageBox.Show(message, Application.ProductName, buttons, icon);
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// displays an error message from Type.ErrorMessages resource with the string  category and "messCode"
        /// the buttons and the icon can be specified
        /// </summary>
        /// <param name="messageSrc"></param>
        /// <param name="errMessCode"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DialogResult ShowError(CategoryMess messageSrc, string errMessCode, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The category chooses which of the resource managers the code is looked up in.
            return MessageBox.Show(GetString(messageSrc, errMessCode), Application.ProductName, buttons, icon);
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// Finds and returns a message stored in a .resx file
        /// </summary>
        /// <param name="stringCode"></param>
        /// <returns>the string(stringCode)</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetString(CategoryMess aCategoryMess, string stringCode)
        {
            // A code that is missing from the chosen resource gives null from
            // ResourceManager.GetString, not an exception; a resource that is not embedded gives
            // the code itself.
            ResourceManager resources;
            switch (aCategoryMess)
            {
                case CategoryMess.PVG: resources = planVarGraphResources; break;
                case CategoryMess.InfoDoc: resources = infoDocResources; break;
                case CategoryMess.SpecialFiles: resources = specialFilesResources; break;
                case CategoryMess.MobiEmgWLErr: resources = mobiEmgWLErrResources; break;
                case CategoryMess.Saga3rt: resources = saga3rtResources; break;
                default: resources = errorMessagesResources; break;
            }
            try
            {
                return resources.GetString(stringCode);
            }
            catch (MissingManifestResourceException)
            {
                return stringCode;
            }
        }

        /// <summary>
        /// Finds and returns a message stored in a .resx file
        /// </summary>
        /// <param name="stringCode"></param>
        /// <returns>the string(stringCode)</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetString(string stringCode)
        {
            return GetString(CategoryMess.ErrorMess, stringCode);
        }

        /// <summary>
        ///     returns the names of the values of an enumeration
        /// </summary>
        /// <param name="enumType"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string[] GetEnumNames(Type enumType)
        {
            // The names come in the order the enumeration declares them.
            return Enum.GetNames(enumType);
        }

        /// <summary>
        ///  **this method is not used* - see DataGridView.SetToolTipText**
        /// is used to transform the tool tip when its associated control is a datagridview
        /// This is because the returned result is wrong (it seems to use a mix of row and columns indexes)
        /// </summary>
        /// <param name="listType"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int ShouldOverloadList(ListType listType)
        {
            return default(int);
        }
    }
}
