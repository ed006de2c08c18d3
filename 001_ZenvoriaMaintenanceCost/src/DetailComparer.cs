/*
 * Decides when two BuildingDetail records count as the same, and can be passed wherever an
 * IEqualityComparer<BuildingDetail> is accepted, such as Distinct or a HashSet.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;

namespace Zenvoria.MaintenanceCost
{
    class DetailComparer : IEqualityComparer<BuildingDetail>
    {
        #region IEqualityComparer<BuildingDetail> Members

        public bool Equals(BuildingDetail x, BuildingDetail y)
        {
            var ret = true;

            // A matching ID is enough; otherwise rows with different IDs still match when
            // building, part number, both codes, unit and all three prices agree.
            if (x.ID == y.ID)
                ret = true;
            else
            {
                // ret starts true and each && folds in one field, so after the first mismatch the
                // later comparisons are skipped.
                ret = ret && x.BuildingID == y.BuildingID;
                ret = ret && x.BuildingPart.BuildingPartNumber == y.BuildingPart.BuildingPartNumber;
                ret = ret && x.CostType2Code == y.CostType2Code;
                ret = ret && x.NS3454_No == y.NS3454_No;
                ret = ret && x.UnitID == y.UnitID;
                ret = ret && x.LowPrice == y.LowPrice;
                ret = ret && x.NormalPrice == y.NormalPrice;
                ret = ret && x.HighPrice == y.HighPrice;
            }

            return ret;
        }
        
        public int GetHashCode(BuildingDetail obj)
        {
            // Equality may rest on the ID alone or on the fields alone, so every record shares one hash.
            return 0;
        }

        #endregion
    }
}
