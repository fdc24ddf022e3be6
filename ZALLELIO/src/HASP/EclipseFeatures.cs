/*
 * Numbers feature identifiers; ESBeamToolModuleZonal and BTM_Zonal share value 5.
 */
namespace HASP
{
  public enum EclipseFeatures
  {
    ESBeamTool2_Standard = 1,
    ESBeamTool3_Standard = 2,
    ESBeamTool4_Standard = 4,
    ESBeamToolModuleZonal = 5,
    ESBeamTool5_Standard = 6,
    ESBeamTool6_Standard = 11,
    STATUS5 = 12,

    BTM_AScan = 7,
    BTM_ZonalCalBlock = 9,
    BTM_HighTemp = 8,
    BTM_SoundField = 10,

    /// <summary>
    /// Same number as ESBeamToolModuleZonal, so either name converts to 5.
    /// </summary>
    BTM_Zonal = 5
  }
}
