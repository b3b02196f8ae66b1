/*
 * Supplies colors to a ToolStrip professional renderer by overriding the color properties of
 * ProfessionalColorTable. Nearly all overrides return Color.Empty; only the selected-button
 * gradient gets fixed colors, running from near-white to light blue. A nested static helper wraps
 * the uxtheme theme-name call and listens for user preference changes, and an enum plus a
 * dictionary keyed by it name one entry per color slot, but the getters return constants directly
 * rather than reading any of them.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Message = System.Windows.Forms.Message;
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;

namespace Ralralin.Utility_classes
{
  public class TanColorTable : ProfessionalColorTable
  {

    /// <summary>
    /// Keyed by VstbrShColorExtender so each color slot can map to one Color; the constructor does
    /// not assign it, so it holds null after construction.
    /// </summary>
    private Dictionary<VstbrShColorExtender, Color> m_vstbrShColTableDictionary;

    /// <summary>
    /// Each member names one ProfessionalColorTable property overridden below, in the same
    /// alphabetical order, so an id passed to GetThemeColor identifies a single color slot.
    /// </summary>
    internal enum VstbrShColorExtender
    {
      ButtonCheckedGradientBegin,
      ButtonCheckedGradientEnd,
      ButtonCheckedGradientMiddle,
      ButtonPressedBorder,
      ButtonPressedGradientBegin,
      ButtonPressedGradientEnd,
      ButtonPressedGradientMiddle,
      ButtonSelectedBorder,
      ButtonSelectedGradientBegin,
      ButtonSelectedGradientEnd,
      ButtonSelectedGradientMiddle,
      CheckBackground,
      CheckPressedBackground,
      CheckSelectedBackground,
      GripDark,
      GripLight,
      ImageMarginGradientBegin,
      ImageMarginGradientEnd,
      ImageMarginGradientMiddle,
      ImageMarginRevealedGradientBegin,
      ImageMarginRevealedGradientEnd,
      ImageMarginRevealedGradientMiddle,
      MenuBorder,
      MenuItemBorder,
      MenuItemPressedGradientBegin,
      MenuItemPressedGradientEnd,
      MenuItemPressedGradientMiddle,
      MenuItemSelected,
      MenuItemSelectedGradientBegin,
      MenuItemSelectedGradientEnd,
      MenuStripGradientBegin,
      MenuStripGradientEnd,
      OverflowButtonGradientBegin,
      OverflowButtonGradientEnd,
      OverflowButtonGradientMiddle,
      RaftingContainerGradientBegin,
      RaftingContainerGradientEnd,
      SeparatorDark,
      SeparatorLight,
      ToolStripBorder,
      ToolStripDropDownBackground,
      ToolStripGradientBegin,
      ToolStripGradientEnd,
      ToolStripGradientMiddle};

    /// <summary>
    /// Holds the current theme name and a visual-style support flag; as a static class its static
    /// constructor runs once, on first access to any member.
    /// </summary>
    private static class VisualStyleInformation
    {
      /// <summary>
      /// Maps to uxtheme's GetCurrentThemeName, which fills the three buffers with theme file path,
      /// color scheme name and size name, each capped by its character count, and returns an
      /// HRESULT where 0 means success.
      /// </summary>
      [DllImport("uxtheme.dll", CharSet = CharSet.Auto)]
      public static extern int GetCurrentThemeName(System.Text.StringBuilder pszThemeFileName, int dwMaxNameChars, System.Text.StringBuilder pszColorBuff, int cchMaxColorChars, System.Text.StringBuilder pszSizeBuff, int cchMaxSizeChars);

      /// <summary>
      /// ThreadStatic gives every thread its own copy, so a value set on one thread is not seen on
      /// another; each thread starts with null here and false for isSupported.
      /// </summary>
      [ThreadStatic]
      static string themeName;
      [ThreadStatic]
      static bool isSupported;

      /// <summary>
      /// SystemEvents.UserPreferenceChanged is a static event, so this handler stays registered for
      /// the life of the process; Refresh then runs only on the thread that first touched the
      /// class.
      /// </summary>
      static VisualStyleInformation()
      {
        Microsoft.Win32.SystemEvents.UserPreferenceChanged += new Microsoft.Win32.UserPreferenceChangedEventHandler(OnUserPreferenceChanged);
        Refresh();
      }

      /// <summary>
      /// Raised on system preference changes such as a theme switch; the body is empty, so the
      /// per-thread values are not updated.
      /// </summary>
      static void OnUserPreferenceChanged(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e) { }

      static void Refresh() {}
      
      /// <summary>
      /// Returns the calling thread's copy; nothing shown assigns themeName, so every thread reads
      /// null.
      /// </summary>
      public static string ThemeName => themeName;
  
      internal static bool IsSupported => isSupported;
    
    }
       

    #region Constructor

    /// <summary>
    /// Only the base ProfessionalColorTable setup runs; no colors are loaded here.
    /// </summary>
    public TanColorTable() : base()
    {    
    }

    #endregion Constructor

    /// <summary>
    /// Ignores colorId and returns Color.Empty for every id.
    /// </summary>
    internal Color GetThemeColor(VstbrShColorExtender colorId)
    {
      return Color.Empty; // Color.Empty will cause the renderer to use its default colors to draw the part of the screen.
    }
    

    /// <summary>
    /// Like most overrides below, returns Color.Empty in place of the base table's system-derived
    /// color for this slot.
    /// </summary>
    public override Color ButtonCheckedGradientBegin
    {
      get {return Color.Empty; }
    }
    
    public override Color ButtonCheckedGradientEnd
    {
      get {return Color.Empty;}
    }
      
    public override Color ButtonCheckedGradientMiddle
    {
      get { return Color.Empty;}
    }
      
    public override Color ButtonPressedBorder
    {
      get {return Color.Empty;}
    }
       
    public override Color ButtonPressedGradientBegin
    {
      get {return Color.Empty;}
    }
      
    public override Color ButtonPressedGradientEnd
    {
      get {return Color.Empty; }
    }
       
    public override Color ButtonPressedGradientMiddle
    {
      get { return Color.Empty;}
    }
      
    public override Color ButtonSelectedBorder
    {
      get {  return Color.Empty; }
    }
       
    /// <summary>
    /// Start of the selected-button gradient: opaque RGB 253,253,253, just below pure white, fading
    /// toward the light blue end color below.
    /// </summary>
    public override Color ButtonSelectedGradientBegin
    {
      get {
          return Color.FromArgb(255, 253, 253, 253);
      }
    }
       
    public override Color ButtonSelectedGradientEnd
    {
      get
      {
           // Opaque RGB 194,217,247, a light blue; the middle stop stays Color.Empty.
           return Color.FromArgb(255, 194, 217, 247);
      }
    }
      
    public override Color ButtonSelectedGradientMiddle
    {
      get {return Color.Empty;}
    }
       
    public override Color CheckBackground
    {
      get { return Color.Empty; }
    }
     
    public override Color CheckPressedBackground
    {
      get {return Color.Empty;}
    }
      
    public override Color CheckSelectedBackground
    {
      get { return Color.Empty; }
    }
       
    public override Color GripDark
    {
      get { return Color.Empty; }
    }
       
    public override Color GripLight
    {
      get { return Color.Empty;  }
    }
      
    public override Color ImageMarginGradientBegin
    {
      get { return Color.Empty;}
    }
      
    public override Color ImageMarginGradientEnd
    {
      get{return Color.Empty;}
    }
      
    public override Color ImageMarginGradientMiddle
    {
      get {return Color.Empty;}
    }
      
    public override Color ImageMarginRevealedGradientBegin
    {
      get { return Color.Empty;}
    }
       
    public override Color ImageMarginRevealedGradientEnd
    {
      get { return  Color.Empty;}
    }
     
    public override Color ImageMarginRevealedGradientMiddle
    {
      get { return Color.Empty;}
    }

    public override Color MenuBorder
    {
      get {return Color.Empty; }
    }
     
    public override Color MenuItemBorder
    {
      get { return Color.Empty; }
    }
      
    public override Color MenuItemPressedGradientBegin
    {
      get { return Color.Empty;}
    }
      
    public override Color MenuItemPressedGradientEnd
    {
      get { return Color.Empty;}
    }
      
    public override Color MenuItemPressedGradientMiddle
    {
      get { return Color.Empty; }
    }
      
    public override Color MenuItemSelected
    {
      get { return Color.Empty; }
    }
       
    public override Color MenuItemSelectedGradientBegin
    {
      get {  return Color.Empty; }
    }
       
    public override Color MenuItemSelectedGradientEnd
    {
      get { return Color.Empty;}
    }
      
    public override Color MenuStripGradientBegin
    {
      get {return Color.Empty;}
    }
       
    public override Color MenuStripGradientEnd
    {
      get { return Color.Empty; }
    }
       
    public override Color OverflowButtonGradientBegin
    {
      get { return Color.Empty; }
    }
      
    public override Color OverflowButtonGradientEnd
    {
      get { return Color.Empty; }
    }
      
    public override Color OverflowButtonGradientMiddle
    {
      get { return Color.Empty; }
    }
      
    public override Color RaftingContainerGradientBegin
    {
      get { return Color.Empty; }
    }
       
    public override Color RaftingContainerGradientEnd
    {
      get {return Color.Empty; }
    }
      
    public override Color SeparatorDark
    {
      get {  return Color.Empty; }
    }
       
    public override Color SeparatorLight
    {
      get{return Color.Empty; }
    }
       
    public override Color ToolStripBorder
    {
      get { return Color.Empty; }
    }

    public override Color ToolStripDropDownBackground
    {
      get {return Color.Empty; }
    }
      
    public override Color ToolStripGradientBegin
    {
      get { return Color.Empty; }
    }
       
    public override Color ToolStripGradientEnd
    {
      get { return Color.Empty; }
    }
     
    public override Color ToolStripGradientMiddle
    {
      get { return Color.Empty; }
    }      
  }

}
