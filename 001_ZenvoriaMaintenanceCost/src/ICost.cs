using System.Collections.Generic;

namespace Zenvoria.MaintenanceCost
{
    /// <summary>
    /// A maintenance (VH) or running (DT) cost row as MroCost copies it; both entities hold these
    /// columns under the same names.
    /// </summary>
    public interface ICost
    {
        int ID { get; }
        int Number { get; }
        string Name { get; }
        int BuildingPart2Number { get; }
        int BuildingPart5Number { get; }
        string Dimension { get; }
        int? UnitID { get; }
        int? Fg_id { get; }
        int? NS3454_No { get; }
        double? Hours { get; }
        decimal? WorkCost { get; }
        decimal? MaterialCost { get; }
        decimal? SubcontractorCost { get; }
        decimal? FullCost { get; }
        decimal? TotalCost { get; }
    }

    /// <summary>
    /// A cost that takes correction factors, at most one per group.
    /// </summary>
    public interface ICorrectionOwner
    {
        int Number { get; }
        IEnumerable<Correction> Corrections { get; }
        void AddCostCorrection(Correction correction, bool isSelected);
    }

    /// <summary>
    /// An account to choose from: a CostType2 of the old NS 3454, or a CodeAndName of the 2013
    /// edition.
    /// </summary>
    public interface ICodeAndName
    {
        int Code { get; }
        string Name { get; }
    }

    /// <summary>
    /// A 2013 account under its main class. Equal by Code, so a fresh copy selects the same
    /// combo item.
    /// </summary>
    public class CodeAndName : ICodeAndName
    {
        public CodeAndName(int parentCode, int code, string name)
        {
            ParentCode = parentCode;
            Code = code;
            Name = name;
        }

        public int ParentCode { get; private set; }
        public int Code { get; private set; }
        public string Name { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as CodeAndName;
            return other != null && other.Code == Code;
        }

        public override int GetHashCode()
        {
            return Code.GetHashCode();
        }
    }
}
