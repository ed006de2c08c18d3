/*
 * An immutable pair of a study year and the accumulated net present value up to that year, which
 * the chart plots as one point.
 */
namespace Versus.Modules.ReportModule
{
    public struct YearNetPresentValue
    {
        private int _year;
        private decimal _npv;
        public int Year
        {
            get { return _year; }
        }
        public decimal NetPresentValue
        {
            get { return _npv; }
        }
        public YearNetPresentValue(int year, decimal netPresentValue)
        {
            _year = year;
            _npv = netPresentValue;
        }
    }
}
