// Stand-in for the host program: finds the ReportPlugin classes of the plug-in assembly and
// hands a plug-in the project's tables, read from tab-delimited files.
using System.Reflection;
using Illumina.BeadStudio.Reports;

namespace ReportHost
{
    public static class Host
    {
        public static IEnumerable<ReportPlugin> Plugins() =>
            Assembly.Load("dChipGTInputReports").GetTypes()
                .Where(t => t.IsSubclassOf(typeof(ReportPlugin)) && !t.IsAbstract)
                .Select(t => (ReportPlugin)Activator.CreateInstance(t));

        public static ReportPlugin Find(string name) =>
            Plugins().FirstOrDefault(p => p.Name == name)
                ?? throw new ArgumentException("No report plug-in named " + name);
    }

    /// <summary>A tab-delimited file: column names on the first line, then one row a line.</summary>
    public class TabTable : ISampleTable, ISNPTable
    {
        private readonly string path;
        private readonly string[] header;
        private readonly List<string[]> rows;

        public TabTable(string path)
        {
            this.path = path;
            var lines = File.ReadAllLines(path).Where(l => l.Length > 0).ToArray();
            header = lines[0].Split('\t');
            rows = lines.Skip(1).Select(l => l.Split('\t')).ToList();
        }

        public int Count => rows.Count;

        public int IndependentColumnIndex(string column) => Array.IndexOf(header, column);

        public object GetSampleData(int sample, string column) => Cell(sample, column);

        public object GetSNPData(int snp, string column) => Cell(snp, column);

        public string Cell(int row, string column)
        {
            int index = IndependentColumnIndex(column);
            if (index < 0)
                throw new KeyNotFoundException("No column \"" + column + "\" in " + path);
            return rows[row][index];
        }
    }

    /// <summary>
    /// The current project as the host hands it to a plug-in: samples.txt and snps.txt of one
    /// folder, the full data table being the snps.txt columns named "Sample ID.column".
    /// </summary>
    public class ReportData : IReportInformation, IFullDataTable
    {
        private readonly TabTable samples, snps;
        private readonly TextWriter log;

        public ReportData(string filename, string dataDir, TextWriter log)
        {
            Filename = filename;
            samples = new TabTable(Path.Combine(dataDir, "samples.txt"));
            snps = new TabTable(Path.Combine(dataDir, "snps.txt"));
            this.log = log;
        }

        public string Filename { get; }
        public int NumberOfSamples => samples.Count;
        public int NumberOfSNPs => snps.Count;

        public void UpdateProgressMessage(string message) => log.WriteLine(message);
        public void UpdateProgressPercent(int percent) => log.WriteLine(percent + "%");

        public ISampleTable GetSampleTableInformation() => samples;
        public ISNPTable GetSNPTableInformation() => snps;
        public IFullDataTable GetFullDataTableInformation() => this;

        public object GetFullDataTableData(int snp, int sample, string column) =>
            snps.Cell(snp, samples.Cell(sample, "Sample ID") + "." + column);
    }
}
