using System;
using Zenvoria.Report;

namespace Reports
{
    /// <summary>
    /// All reports will build up on the same underlying ReportEngine
    /// This class centralize much of the functionality that will be
    /// common to all.
    /// </summary>
    public abstract class ReportBase
    {
        private Output _outputDevice;
        public Output OutputDevice
        {
            get { return _outputDevice; }
            set { _outputDevice = value; }
        }

        /// <summary>
        /// A new engine per report: it is fed the output device, 8 pt base text, margins with a
        /// larger last value, and a footer showing the info string plus "Side x av y" page
        /// numbering.
        /// </summary>
        protected ReportEngine CreateReportWithDefaults(string infoString)
        {
            var report = new ReportEngine();
            // Enum.ToObject takes the enum value and gives back the same Output value, so the
            // device set on this object is passed to the engine unchanged.
            report.OutputDevice = (Output) Enum.ToObject(typeof (Output), OutputDevice);
            report.Style = new Style(8, FontWeight.Normal);
            report.MarginSet(10, 10, 10, 25);
            report.FooterSet(infoString, "Side", "av", true, true);

            return report;
        }
    }
}
