// Stand-in for the host program's report API, which can't be had here: only the members that
// the report plug-ins in src/ use. The host stand-in in stubs/ReportHost implements it over data files.
namespace Illumina.BeadStudio.Reports
{
    public abstract class ReportPlugin
    {
        public abstract string Name { get; }
        public abstract string Author { get; }
        public abstract string Company { get; }
        public abstract string Version { get; }
        public abstract string CreateDate { get; }
        public abstract object ReportProperties { get; set; }
        public abstract void GenerateReport(IReportInformation reportData);
    }

    public interface IReportInformation
    {
        string Filename { get; }
        int NumberOfSamples { get; }
        int NumberOfSNPs { get; }
        void UpdateProgressMessage(string message);
        void UpdateProgressPercent(int percent);
        ISampleTable GetSampleTableInformation();
        ISNPTable GetSNPTableInformation();
        IFullDataTable GetFullDataTableInformation();
    }

    public interface ISampleTable
    {
        object GetSampleData(int sample, string column);

        /// <summary>The column's index, or a negative number when the table has no such column.</summary>
        int IndependentColumnIndex(string column);
    }

    public interface ISNPTable
    {
        object GetSNPData(int snp, string column);
    }

    public interface IFullDataTable
    {
        object GetFullDataTableData(int snp, int sample, string column);
    }
}
