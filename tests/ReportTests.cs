using ReportHost;
using Xunit;

namespace dChipGTInputReports.Tests
{
    /// <summary>
    /// Runs each plug-in as the host does: found by its Name and given the host stand-in's
    /// tables over samples.txt and snps.txt written into a temporary folder.
    /// </summary>
    public class ReportTests : IDisposable
    {
        /// <summary>
        /// Sample B's ploidy of -1 is expected to come out as an empty cell in SampleLines, while
        /// A's 2 is kept.
        /// </summary>
        const string Samples = "Sample ID\tGender\tPloidy(numeric)\nA\tMale\t2\nB\tFemale\t-1\n";
        const string Snps =
            "Name\tChr\tPosition\tA.GType\tA.X\tA.Y\tA.X Raw\tA.Y Raw\tB.GType\tB.X\tB.Y\tB.X Raw\tB.Y Raw\n"
            + "m1\t1\t100\tAA\t0.1\t0.2\t11\t12\tAB\t0.3\t0.4\t13\t14\n"
            + "m2\tX\t200\tBB\t0.5\t0.6\t21\t22\tAA\t0.7\t0.8\t23\t24\n";

        /// <summary>
        /// Arrays are numbered from Array1 in sample-table order, and B's empty last cell is the -1
        /// ploidy.
        /// </summary>
        static readonly string[] SampleLines =
            { "Array\tName\tGender\tPloidy(numeric)", "Array1\tA\tMale\t2", "Array2\tB\tFemale\t" };
        /// <summary>
        /// Each sample gets three columns, "X Raw", "GType", "Y Raw", under the headers name, "name
        /// call" and "SE". For example, m1 for A gives 11, AA, 12.
        /// </summary>
        static readonly string[] RawLines =
            { "Name\tA\tA call\tSE\tB\tB call\tSE", "m1\t11\tAA\t12\t13\tAB\t14", "m2\t21\tBB\t22\t23\tAA\t24" };
        /// <summary>
        /// The same layout as RawLines, but filled from the normalised X and Y columns instead of
        /// the raw ones.
        /// </summary>
        static readonly string[] NormLines =
            { "Name\tA\tA call\tSE\tB\tB call\tSE", "m1\t0.1\tAA\t0.2\t0.3\tAB\t0.4", "m2\t0.5\tBB\t0.6\t0.7\tAA\t0.8" };
        static readonly string[] GenomeLines = { "probe set\tChromosome\tPosition", "m1\t1\t100", "m2\tX\t200" };

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a new folder, and Dispose
        /// deletes it together with everything inside.
        /// </summary>
        readonly string dir = Directory.CreateTempSubdirectory().FullName;
        readonly StringWriter log = new StringWriter();

        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>
        /// Both input files are rewritten on every call, so one test can run again on different
        /// contents. The report path sits inside dir, so every output lands where Files and Lines
        /// look.
        /// </summary>
        ReportData Data(string samples = Samples, string snps = Snps, string report = "Study_Custom_Report.txt")
        {
            File.WriteAllText(Path.Combine(dir, "samples.txt"), samples);
            File.WriteAllText(Path.Combine(dir, "snps.txt"), snps);
            return new ReportData(Path.Combine(dir, report), dir, log);
        }

        void Run(string plugin, ReportData data) => Host.Find(plugin).GenerateReport(data);

        string[] Lines(string file) => File.ReadAllLines(Path.Combine(dir, file));

        /// <summary>
        /// RemoveEmptyEntries drops the empty piece left after the final newline.
        /// </summary>
        string[] Log() => log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

        string Writing(string file) => "Writing output to " + Path.Combine(dir, file);

        /// <summary>
        /// An ordinal sort puts upper-case names such as "Study_..." before "samples.txt", whatever
        /// order the directory listing returns.
        /// </summary>
        string[] Files() => Directory.GetFiles(dir).Select(Path.GetFileName).Order(StringComparer.Ordinal).ToArray();

        [Fact]
        public void CombinedReportWritesSampleRawAndGenomeFilesThenTheNote()
        {
            Run("dChipGTInputReports", Data());

            Assert.Equal(new[] { "Study_Custom_Report.txt", "Study_dChip_genome_info.txt",
                "Study_dChip_raw_intensity_and_call_data.txt", "Study_dChip_sample_info.txt",
                "samples.txt", "snps.txt" }, Files());
            Assert.Equal(SampleLines, Lines("Study_dChip_sample_info.txt"));
            Assert.Equal(RawLines, Lines("Study_dChip_raw_intensity_and_call_data.txt"));
            Assert.Equal(GenomeLines, Lines("Study_dChip_genome_info.txt"));
            Assert.StartsWith("The dChip GT Input Reports have been created", Lines("Study_Custom_Report.txt")[0]);
            Assert.Equal(new[] { Writing("Study_dChip_sample_info.txt"),
                Writing("Study_dChip_raw_intensity_and_call_data.txt"), Writing("Study_dChip_genome_info.txt") },
                Log().Where(l => l.StartsWith("Writing")));
        }

        [Fact]
        public void SampleInfoReportLabelsFromOneAndAppliesThePloidyRules()
        {
            Run("dChipSampleInfoReport", Data());
            Assert.Equal(SampleLines, Lines("Study_dChip_sample_info.txt"));

            // When there is no Ploidy column, the expected ploidy is 2 for both samples.
            Run("dChipSampleInfoReport", Data("Sample ID\tGender\nA\tMale\nB\tFemale\n"));
            Assert.Equal(new[] { SampleLines[0], "Array1\tA\tMale\t2", "Array2\tB\tFemale\t2" },
                Lines("Study_dChip_sample_info.txt"));

            // A ploidy that isn't a number is expected to fail with FormatException.
            Assert.Throws<FormatException>(() =>
                Run("dChipSampleInfoReport", Data("Sample ID\tGender\tPloidy(numeric)\nA\tMale\tdiploid\n")));
        }

        [Fact]
        public void RawIntensitiesReportWritesXRawCallAndYRawPerSample()
        {
            Run("dChipRawIntensitiesReport", Data());
            Assert.Equal(new[] { "Study_dChip_raw_intensity_and_call_data.txt", "samples.txt", "snps.txt" }, Files());
            Assert.Equal(RawLines, Lines("Study_dChip_raw_intensity_and_call_data.txt"));
        }

        [Fact]
        public void NormIntensitiesReportWritesXCallAndYAsTheCombinedPluginDoes()
        {
            Run("dChipNormIntensitiesReport", Data());
            Assert.Equal(NormLines, Lines("Study_dChip_norm_intensity_and_call_data.txt"));

            // The first run's file is deleted so that the combined plug-in's norm method must
            // write it afresh.
            File.Delete(Path.Combine(dir, "Study_dChip_norm_intensity_and_call_data.txt"));
            ((global::dChipGTInputReports.dChipGTInputReports)Host.Find("dChipGTInputReports"))
                .GenerateNormIntensitiesReport(Data());
            Assert.Equal(NormLines, Lines("Study_dChip_norm_intensity_and_call_data.txt"));
        }

        [Fact]
        public void GenomeInfoReportWritesOneRowPerMarkerInIndexOrder()
        {
            Run("dChipGenomeInfoReport", Data());
            Assert.Equal(GenomeLines, Lines("Study_dChip_genome_info.txt"));
        }

        [Fact]
        public void OutputNameIsCutAtTheLastCustomAndOverwritesAnOldFile()
        {
            // The old file has four lines against GenomeLines' three, so a passing check shows the
            // file was overwritten, not appended to.
            File.WriteAllLines(Path.Combine(dir, "Run_Custom_A_dChip_genome_info.txt"), new[] { "old", "old", "old", "old" });
            // The prefix is cut at the last "Custom", leaving "Run_Custom_A".
            Run("dChipGenomeInfoReport", Data(report: "Run_Custom_A_Custom_Report.txt"));
            Assert.Equal(GenomeLines, Lines("Run_Custom_A_dChip_genome_info.txt"));

            File.Delete(Path.Combine(dir, "Run_Custom_A_dChip_genome_info.txt"));
            // Without any "Custom" in the report name, the run is expected to throw, and the next
            // line checks that no output was written.
            Assert.Throws<ArgumentOutOfRangeException>(() => Run("dChipGTInputReports", Data(report: "Study_Report.txt")));
            Assert.Equal(new[] { "samples.txt", "snps.txt" }, Files());
        }

        [Fact]
        public void ProgressReportsTheFileThenAPercentageEvery200Markers()
        {
            var snps = "Name\tChr\tPosition\n" + string.Concat(Enumerable.Range(0, 401).Select(i => $"m{i}\t1\t{i}\n"));
            Run("dChipGenomeInfoReport", Data(snps: snps));
            // The percentages fit markers 0, 200 and 400 out of 401, each times 100 and divided by
            // 401 with truncation: 0, 49 and 99.
            Assert.Equal(new[] { Writing("Study_dChip_genome_info.txt"), "0%", "49%", "99%" }, Log());
        }
    }
}
