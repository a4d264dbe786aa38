/*
 * Defines the internal enumerations the paper layout code uses for axes, element direction,
 * expression timing, image sizing, layout phases, rectangle parts, size-limit meaning, trace
 * filtering and three-valued flags. Several members are aliases that share a value, so they
 * compare equal, and one switch cannot use two aliases as separate case labels.
 */
using System;

namespace Xceed.Reporting.Paper
{
  #region Axis Enumeration
  /// <summary>
  /// As flags, Both and All are both 3 and None is 0, so axes are tested with a bitwise AND rather
  /// than with equality.
  /// </summary>
  [Flags]
  internal enum Axis
  {
    Horizontal = 1,
    Vertical = 2,
    Both = Horizontal | Vertical,
    None = 0,
    All = Both
  }
  #endregion

  #region ElementsLayouting Enumeration
  internal enum ElementsLayouting
  {
    Vertical = 0,
    Horizontal = 1,
    Layered = 2
  }
  #endregion

  #region ExpressionSchedule Enumeration
  internal enum ExpressionSchedule
  {
    DontCare = 0,
    Never = 1,
    OnCreation = 2,
    OnSetup = 3,
    /// <summary>
    /// Once has the same value as OnSetup (3), and None, Default, Inherit and PropertyDefined all
    /// equal DontCare (0).
    /// </summary>
    Once = OnSetup,
    EveryPage = 4,
    /// <summary>
    /// The renderers' names for "fall back to the element's own schedule".
    /// </summary>
    None = DontCare,
    Default = DontCare,
    Inherit = DontCare,
    PropertyDefined = DontCare
  }
  #endregion

  #region ImageAreaSizing Enumeration
  internal enum ImageAreaSizing
  {
    Zero = 0,
    ImageSize = 1,
    Infinite = 2
  }
  #endregion

  #region ImageSizing Enumeration
  internal enum ImageSizing
  {
    Fixed = 0,
    Flexible = 1
  }
  #endregion

  #region LayoutPhase Enumeration
  /// <summary>
  /// AskSizeLimits (32) and Layout (64) are separate bits, and All (-1) has every bit set, so it
  /// passes any AND test against either phase.
  /// </summary>
  [Flags]
  internal enum LayoutPhase
  {
    None = 0,
    AskSizeLimits = 32,
    Layout = 64,
    All = -1
  }
  #endregion

  #region RectangleFlags Enumeration
  [Flags]
  internal enum RectangleFlags
  {
    X = 1,
    Y = 2,
    Width = 4,
    Height = 8,
    /// <summary>
    /// The combined values are Location = 3, Size = 12 and All = 15.
    /// </summary>
    Location = X | Y,
    Size = Width | Height,
    All = Location | Size,
    None = 0
  }
  #endregion

  #region SizeLimitsInterpretation Enumeration
  internal enum SizeLimitsInterpretation
  {
    Content = 0,
    Constraints = 1,
    Box = 2
  }
  #endregion

  #region TraceLevels Enumeration
  [Flags]
  internal enum TraceLevels
  {
    /// <summary>
    /// Off and None are both 0, so an AND test against them is always zero, and they have to be
    /// checked with equality.
    /// </summary>
    Off = 0,
    None = 0,
    Error = 1,
    Warning = 2,
    Info = 4,
    Verbose = 8,
    Special = 16,
    MinMax = 32,
    Layout = 64,
    Triage = 128,
    SpaceDistribution = 256,
    Spanning = 512,
    MinMaxInfo = MinMax | Info,
    MinMaxVerbose = MinMax | Verbose,
    MinMaxWarning = MinMax | Warning,
    MinMaxError = MinMax | Error,
    MinMaxSpecial = MinMax | Special,
    SpanningInfo = Spanning | Info,
    TriageInfo = Triage | Info,
    TriageVerbose = Triage | Verbose,
    LayoutInfo = Layout | Info,
    LayoutVerbose = Layout | Verbose,
    LayoutWarning = Layout | Warning,
    LayoutError = Layout | Error,
    LayoutSpecial = Layout | Special,
    /// <summary>
    /// All (-1) sets every bit, which includes bits that no named level uses.
    /// </summary>
    All = -1,
    /// <summary>
    /// AllErrors mixes severities and categories: Error | Warning | MinMax | Layout = 1 + 2 + 32 +
    /// 64 = 99.
    /// </summary>
    AllErrors = Error | Warning | MinMax | Layout,
    AllInfos = Error | Warning | Info | MinMax | Layout,
    AllMinMax = MinMax | Special | Verbose | Info | Warning | Error,
    AllSpanning = Spanning | Special | Verbose | Info | Warning | Error,
    AllBoundsAssignment = Layout | Verbose | Info | Warning | Error,
    AllLayout = SpaceDistribution | Triage | Layout | Special | Verbose | Info | Warning | Error
  }
  #endregion

  #region TriState Enumeration
  internal enum TriState
  {
    /// <summary>
    /// False and No are 0, True and Yes are 1, and Auto, Maybe and Default are all 2.
    /// </summary>
    False = 0,
    No = False,
    True = 1,
    Yes = True,
    Auto = 2,
    Maybe = Auto,
    Default = Auto
  }
  #endregion
}
