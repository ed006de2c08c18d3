using Versus.Infrastructure.Models;
using Zenvoria.Report;

namespace Reports
{
  /// <summary>
  /// Enum to decide the detail level for element post in the report.
  /// </summary>
  public enum LevelElementPost
  {
    /// <summary>
    /// Shows only element.
    /// </summary>
    Element
    /// <summary>
    /// Shows both element and post.
    /// </summary>
		, ElementPost
		, NotRelevant
  }

  /// <summary>
  /// Enum to decide the detail level for element, post, and resource in the report.
  /// </summary>
  public enum LevelElementPostResource
  {
    /// <summary>
    /// Shows only element.
    /// </summary>
		Element
    /// <summary>
    /// Shows element and post.
    /// </summary>
		, ElementPost
    /// <summary>
    /// Shows all three components.
    /// </summary>
		, ElementPostResource
		, NotRelevant
  }

  /// <summary>
  /// Tells which level of the building structure an entry in the report belongs to.
  /// </summary>
  public enum BelongTo
  {
    BuildingPart,
    Element,
    Post
  }

  /// <summary>
  /// Whether a report shows all lines, only detail lines or only the summary.
  /// </summary>
  public enum ReportDetails
  {
		All
		, Details
		, Summary
  }

  /// <summary>
  /// Sort order for report lines; None keeps the order the data arrives in.
  /// </summary>
  public enum SortReport
  {
		None
		, Name
		, NobbNo
  }

  /// <summary>
  /// Chooses whether structure codes, internal codes or both are included.
  /// </summary>
  public enum StructureInternalCode
  {
		All
		, Structure
		, Internal
  }

  /// <summary>
  /// Outcome of making a report; NoEntities means there was nothing to report on.
  /// </summary>
  public enum ReportStatus
  {
		Ok
		, Error
		, NoAccess
		, NoEntities
  }

  public enum GroupReport
  {
    /// <summary>
    /// No grouping; the report lists its lines without building part or floor headers.
    /// </summary>
    None
    /// <summary>
    /// 1 - Første nivå er builingpartssiden på rapporten. 2 - Andre nivå er floorsiden på rapporten.
    /// </summary>
  , BuildingPartAndFloor
    /// <summary>
    /// 1 - Første nivå er floorsiden på rapporten. 2 - Andre nivå er builingpartssiden på rapporten.
    /// </summary>
  , FloorAndBuildingPart
    /// <summary>
    /// Kun gruperingsnavnet at BuildingPart settes på rapporten.
    /// </summary>
  , BuildingPart
    /// <summary>
    /// Kun gruperingsnavnet at Floor settes på rapporten.
    /// </summary>
  , Floor
  , NotRelevant
  }

  /// <summary>
  /// Marks which of the two grouping levels a header belongs to.
  /// </summary>
  public enum GroupLevelHeader
  {
    Level1,
    Level2
  }
}
