using System.Collections.Generic;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.CaptureUserControls
{
    public enum LayoutDisplayMode { Static, Dynamic }

    /// <summary>
    /// The capture's state: the variables defined for the feedback controls.
    /// </summary>
    public static class AppState
    {
        public static bool isFieldMode;

        public static class Parameters
        {
            public static VarDefinitions Vars => VarDefinitions._Vars;
        }
    }

    /// <summary>
    /// The variables the feedback controls show, found by name; a variable's Code is its index here.
    /// </summary>
    public class VarDefinitions : List<CVariable>
    {
        public enum GaugeDrawingMinMaxMode { Fixed, Realtime }

        public static readonly VarDefinitions _Vars = new VarDefinitions();

        public LayoutDisplayMode LayoutDisplayMode { get; set; }

        public CVariable FindExact(string name) => Find(v => v.Name == name);

        public int IndexOf(string name) => FindIndex(v => v.Name == name);
    }
}
