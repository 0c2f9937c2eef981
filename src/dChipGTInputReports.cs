/*
 * Exports genotype data as tab-separated text files, using report plugins built on ReportPlugin
 * that read the sample, SNP and full-data tables of an IReportInformation.
 * dChipGTInputReports.GenerateReport writes the sample-info, raw-intensity and genome-info files
 * in turn and then overwrites the requested file with a short note. Each of the other four classes
 * writes one of those files (normalized intensities, raw intensities, sample info, genome info) by
 * itself. Every output path is built by cutting reportData.Filename at its last "_Custom" and
 * appending a fixed suffix, so that filename must contain the marker. No state is kept between
 * calls: each method fetches its tables from reportData and reports progress back through it.
 */
using System;
using System.Text;
using System.IO;
using Illumina.BeadStudio.Reports;

namespace dChipGTInputReports
{
    /// <summary>
    /// Bundles the exports into one plugin. Each public Generate method works out its own path,
    /// opens its own writer and fetches its own tables, so any of them can also be called alone.
    /// </summary>
    public class dChipGTInputReports : ReportPlugin
    {
        #region Constructor(s)
        
        /// <summary>
        /// Nothing to initialise: every property returns a constant and every method takes all its
        /// data from its argument.
        /// </summary>
        public dChipGTInputReports()
        {
        }
  
        #endregion

        #region Overrides of Object
        /// <summary>
        /// Gives the runtime type's full name, so a subclass reports its own name rather than this
        /// one.
        /// </summary>
        public override String ToString()
        {
            return "I am an object of Type: " + this.GetType().FullName;
        }
        #endregion

        #region Overrides of ReportPlugin


        /// <summary>
        /// Plugin name returned through the ReportPlugin override; each class in this namespace
        /// returns its own class name here.
        /// </summary>
        public override string Name
        {
            get
            {
                return "dChipGTInputReports";
            }
        }

        /// <summary>
        /// Suffix used after the "_" that replaces "_Custom". It equals
        /// dChipSampleInfoReport.FilenameSuffix, so both plugins write the same path for the same
        /// input filename, and the later run overwrites the earlier one.
        /// </summary>
        public String FilenameSuffixSampleInfo
        {
            get
            {
                return "dChip_sample_info.txt";
            }
        }

        /// <summary>
        /// Same text as dChipRawIntensitiesReport.FilenameSuffix, so both write to one path for a
        /// given input filename.
        /// </summary>
        public String FilenameSuffixRawIntensities
        {
            get
            {
                return "dChip_raw_intensity_and_call_data.txt";
            }
        }

        /// <summary>
        /// Same text as dChipNormIntensitiesReport.FilenameSuffix; only
        /// GenerateNormIntensitiesReport uses it in this class.
        /// </summary>
        public String FilenameSuffixNormIntensities
        {
            get
            {
                return "dChip_norm_intensity_and_call_data.txt";
            }
        }

        /// <summary>
        /// Same text as dChipGenomeInfoReport.FilenameSuffix, so both write to one path for a given
        /// input filename.
        /// </summary>
        public String FilenameSuffixGenomeInfo
        {
            get
            {
                return "dChip_genome_info.txt";
            }
        }

        /// <summary>
        /// Author, Company, Version and CreateDate return fixed strings, and all five classes in
        /// this file return the same four values.
        /// </summary>
        public override string Author
        {
            get
            {
                return "Example Vendor Corp.";
            }
        }

        public override string Company
        {
            get
            {
                return "Example Vendor Corp.";
            }
        }

        public override string Version
        {
            get
            {
                return "1.0.0";
            }
        }

        public override string CreateDate
        {
            get
            {
                return "05 Apr 2007";
            }
        }

        /// <summary>
        /// Runs the writers one after another. If one throws, for example on a bad ploidy value or
        /// a missing "_Custom", the ones after it never run. The note overwriting the requested
        /// file is therefore only written once the three data files are done.
        /// </summary>
        public override void GenerateReport(IReportInformation reportData)
        {
            GenerateSampleInfoReport(reportData);
            GenerateRawIntensitiesReport(reportData);
            GenerateGenomeInfoReport(reportData);
            // Comes last because it writes to reportData.Filename itself, the same string the
            // other three methods cut "_Custom" from; their paths are computed from the string, so
            // they do not depend on this file's contents.
            GenerateInstructionReport(reportData);
        }
        
        /// <summary>
        /// Writes one row per sample with a 1-based array label, the Sample ID, the gender and a
        /// ploidy value, all under a four-column heading.
        /// </summary>
        public void GenerateSampleInfoReport(IReportInformation reportData)
        {
            // Precondition: Filename contains "_Custom". If it is missing, LastIndexOf returns -1
            // and Substring throws ArgumentOutOfRangeException. Example: "Run1_Custom.txt" gives
            // "Run1" + "_" + suffix = "Run1_dChip_sample_info.txt". Only the last occurrence
            // counts, so "A_Custom_B_Custom.txt" keeps "A_Custom_B".
            int i = reportData.Filename.LastIndexOf("_Custom");
            string filenameSamp = reportData.Filename.Substring(0, i) 
                + "_" + FilenameSuffixSampleInfo;

            reportData.UpdateProgressMessage("Writing output to " + filenameSamp);

            // The false argument truncates any existing file instead of appending to it. The using
            // block closes and flushes the writer even if a later step throws.
            using (TextWriter twSamp = new StreamWriter(filenameSamp, false))
            {
                String output;
                /* --- Headings --- */
                output = "Array\tName\tGender\tPloidy(numeric)";
                // The heading is written before any table is read, so an empty sample set still
                // yields a file holding only this line.
                twSamp.WriteLine(output);

                ISampleTable sampleInfo;
                sampleInfo = reportData.GetSampleTableInformation();

                bool hasPloidy = false;

                // Checked once before the loop. A negative index means the sample table has no
                // such column, and every row then falls back to the default in the else branch.
                if (sampleInfo.IndependentColumnIndex("Ploidy(numeric)") >= 0)
                {
                    hasPloidy = true;
                }

                int sampId;
                // Sample indices are 0-based and bounded by reportData.NumberOfSamples; the same
                // index is passed to GetSampleData for every column.
                for (sampId = 0; sampId < reportData.NumberOfSamples; sampId ++)
                {
                    String sampID, gender, ploidy;
                    sampID = sampleInfo.GetSampleData(sampId, "Sample ID").ToString();
                    gender = sampleInfo.GetSampleData(sampId, "Gender").ToString();

                    if (hasPloidy)
                    {
                        ploidy = sampleInfo.GetSampleData(sampId, "Ploidy(numeric)").ToString();
                        // Single.Parse uses the current culture and throws FormatException on text
                        // that is not a number, such as an empty cell. That ends this report and,
                        // inside GenerateReport, the reports after it. The parsed value is only
                        // used for the sign test.
                        float ploi = Single.Parse(ploidy);
                        // A negative value becomes an empty cell. Any other value is written as
                        // the original text, not the parsed float, so "2.0" stays "2.0" rather
                        // than becoming "2".
                        if (ploi < 0)
                        {
                            ploidy = "";
                        }
                    }
                    else
                    {
                        // Used only when the column is missing altogether, not when a single
                        // sample's value is blank.
                        ploidy = "2";
                    }

                    StringBuilder sbSample = new StringBuilder();
                    // The label is 1-based: sampId 0 gives "Array1" and sampId 4 gives "Array5".
                    // It follows table order, not the Sample ID.
                    sbSample.Append("Array" + (sampId + 1));
                    sbSample.Append("\t");
                    sbSample.Append(sampID);
                    sbSample.Append("\t");
                    sbSample.Append(gender);
                    sbSample.Append("\t");
                    sbSample.Append(ploidy);
                    twSamp.WriteLine(sbSample.ToString());
                }
            }
        }
        
        /// <summary>
        /// Generate report for normalized data
        /// </summary>
        public void GenerateNormIntensitiesReport(IReportInformation reportData)
        {
            // Same "_Custom" cut as the other writers, so the same precondition and
            // ArgumentOutOfRangeException apply. "Run1_Custom.txt" becomes
            // "Run1_dChip_norm_intensity_and_call_data.txt".
            int i = reportData.Filename.LastIndexOf("_Custom");
            string filenameNorm = reportData.Filename.Substring(0, i) 
                + "_" + FilenameSuffixNormIntensities;

            reportData.UpdateProgressMessage("Writing output to " + filenameNorm);

            using (TextWriter twNorm = new StreamWriter(filenameNorm, false))
            {
                #region Heading of normalized data report
                ISampleTable sampleInfo;
                sampleInfo = reportData.GetSampleTableInformation();

                String headings;
                // Each sample adds three heading cells. With samples S1 and S2 the line is
                // "Name\tS1\tS1 call\tSE\tS2\tS2 call\tSE", which matches the three data cells per
                // sample written below.
                headings = "Name\t";

                int sampId;
                for (sampId = 0; sampId < reportData.NumberOfSamples; sampId ++)
                {
                    String sampID;
                    sampID = sampleInfo.GetSampleData(sampId, "Sample ID").ToString();
                    headings += sampID + "\t" + sampID 
                        + " call\tSE";
                    // A tab goes only between samples, so the line has no trailing tab. With zero
                    // samples the heading is just "Name\t".
                    if (sampId < reportData.NumberOfSamples - 1)
                    {
                        headings += "\t";
                    }
                }
                twNorm.WriteLine(headings);
                #endregion

                /* Data of normalized data report */
                IFullDataTable fullDataTableInfo;
                // Both tables are fetched once, before the SNP loop, and reused for every row and
                // cell.
                fullDataTableInfo = reportData.GetFullDataTableInformation();

                ISNPTable snpInfo;
                snpInfo = reportData.GetSNPTableInformation();

                int snpId;
                // One output row per SNP in table order. With zero SNPs only the heading is
                // written and no progress update is sent, so the percent division below never runs
                // with a zero divisor.
                for (snpId = 0; snpId < reportData.NumberOfSNPs; snpId ++)
                {
                    String snpName;
                    snpName = snpInfo.GetSNPData(snpId, "Name").ToString();

                    StringBuilder sbSNP = new StringBuilder();
                    sbSNP.Append(snpName);
                    sbSNP.Append("\t");

                    // Updates fire on every 200th SNP, using integer division. With 1000 SNPs they
                    // fire at snpId 0, 200, 400, 600 and 800 and report 0, 20, 40, 60 and 80; this
                    // loop never reports 100.
                    if (snpId % 200 == 0)
                        reportData.UpdateProgressPercent(snpId * 100 / reportData.NumberOfSNPs);
                    for (sampId = 0; sampId < reportData.NumberOfSamples; sampId ++)
                    {
                        String xStr, yStr, call;
                        // The cells are fetched by column name and written in the order X, call,
                        // Y, which fixes the three-cell layout that the heading line assumes.
                        xStr = fullDataTableInfo.GetFullDataTableData(snpId, sampId, "X").ToString();
                        call = fullDataTableInfo.GetFullDataTableData(snpId, sampId, "GType").ToString();
                        yStr = fullDataTableInfo.GetFullDataTableData(snpId, sampId, "Y").ToString();

                        sbSNP.Append(xStr);
                        sbSNP.Append("\t");
                        sbSNP.Append(call);
                        sbSNP.Append("\t");
                        sbSNP.Append(yStr);
                        // As in the heading, no tab follows the last sample. A row for SNP rs1
                        // with two samples is "rs1\tX1\tcall1\tY1\tX2\tcall2\tY2".
                        if (sampId < reportData.NumberOfSamples - 1)
                        {
                            sbSNP.Append("\t");
                        }
                    }
                    twNorm.WriteLine(sbSNP.ToString());
                }

            }
        }
        
        /// <summary>
        /// Generate report for raw data
        /// </summary>
        public void GenerateRawIntensitiesReport(IReportInformation reportData)
        {
            // Same structure as GenerateNormIntensitiesReport, but it reads the "X Raw" and "Y
            // Raw" columns and writes to the raw-intensity suffix. The same "_Custom" precondition
            // applies.
            int i = reportData.Filename.LastIndexOf("_Custom");
            string filenameRaw = reportData.Filename.Substring(0, i) 
                + "_" + FilenameSuffixRawIntensities;

            reportData.UpdateProgressMessage("Writing output to " + filenameRaw);

            using (TextWriter twRaw = new StreamWriter(filenameRaw, false))
            {
                #region Heading of raw data report
                ISampleTable sampleInfo;
                sampleInfo = reportData.GetSampleTableInformation();

                String headings;
                headings = "Name\t";

                int sampId;
                for (sampId = 0; sampId < reportData.NumberOfSamples; sampId ++)
                {
                    String sampID;
                    sampID = sampleInfo.GetSampleData(sampId, "Sample ID").ToString();
                    // Three heading cells per sample keep the heading aligned with the X Raw,
                    // call, Y Raw triple written for each sample below.
                    headings += sampID + "\t" + sampID 
                        + " call\tSE";
                    if (sampId < reportData.NumberOfSamples - 1)
                    {
                        headings += "\t";
                    }
                }
                twRaw.WriteLine(headings);
                #endregion

                /* Data of raw data report */
                IFullDataTable fullDataTableInfo;
                fullDataTableInfo = reportData.GetFullDataTableInformation();

                ISNPTable snpInfo;
                snpInfo = reportData.GetSNPTableInformation();

                int snpId;
                for (snpId = 0; snpId < reportData.NumberOfSNPs; snpId ++)
                {
                    String snpName;
                    snpName = snpInfo.GetSNPData(snpId, "Name").ToString();

                    StringBuilder sbSNP = new StringBuilder();
                    sbSNP.Append(snpName);
                    sbSNP.Append("\t");

                    // Integer percent sent every 200 SNPs. With 450 SNPs, updates at 0, 200 and
                    // 400 give 0, 44 and 88.
                    if (snpId % 200 == 0)
                        reportData.UpdateProgressPercent(snpId * 100 / reportData.NumberOfSNPs);
                    for (sampId = 0; sampId < reportData.NumberOfSamples; sampId ++)
                    {
                        String xRawStr, yRawStr, call;
                        // Only the column names differ from the normalized report; the cell order
                        // (X, call, Y) and the tab rules are the same.
                        xRawStr = fullDataTableInfo.GetFullDataTableData(snpId, sampId, "X Raw").ToString();
                        call = fullDataTableInfo.GetFullDataTableData(snpId, sampId, "GType").ToString();
                        yRawStr = fullDataTableInfo.GetFullDataTableData(snpId, sampId, "Y Raw").ToString();

                        sbSNP.Append(xRawStr);
                        sbSNP.Append("\t");
                        sbSNP.Append(call);
                        sbSNP.Append("\t");
                        sbSNP.Append(yRawStr);
                        if (sampId < reportData.NumberOfSamples - 1)
                        {
                            sbSNP.Append("\t");
                        }
                    }
                    twRaw.WriteLine(sbSNP.ToString());
                }
            }
        }

        /// <summary>
        /// Writes one row per SNP: its name, chromosome and position as given by the SNP table,
        /// under a three-column heading.
        /// </summary>
        public void GenerateGenomeInfoReport(IReportInformation reportData)
        {
            int i = reportData.Filename.LastIndexOf("_Custom");
            string filenameGeno = reportData.Filename.Substring(0, i) 
                + "_" + FilenameSuffixGenomeInfo;

            reportData.UpdateProgressMessage("Writing output to " + filenameGeno);
            using (TextWriter twGeno = new StreamWriter(filenameGeno, false))
            {
                String output;
                /* --- Headings --- */
                output = "probe set\tChromosome\tPosition";
                // The heading is written first, so zero SNPs still yield a one-line file.
                twGeno.WriteLine(output);

                ISNPTable snpInfo;
                snpInfo = reportData.GetSNPTableInformation();

                int snpId;
                // Reads only the SNP table; neither the sample count nor the full-data table is
                // used here.
                for (snpId = 0; snpId < reportData.NumberOfSNPs; snpId ++)
                {
                    String snpName;
                    snpName = snpInfo.GetSNPData(snpId, "Name").ToString();

                    String chr;
                    chr = snpInfo.GetSNPData(snpId, "Chr").ToString();

                    String position;
                    position = snpInfo.GetSNPData(snpId, "Position").ToString();

                    StringBuilder sbGeno;
                    sbGeno = new StringBuilder();
                    sbGeno.Append(snpName);
                    sbGeno.Append("\t");
                    sbGeno.Append(chr);
                    sbGeno.Append("\t");
                    sbGeno.Append(position);
                    // The update comes before the write but only touches progress, so the order
                    // does not change the file. Example: 1000 SNPs report 0, 20, 40, 60 and 80
                    // percent.
                    if (snpId % 200 == 0)
                        reportData.UpdateProgressPercent(snpId * 100 / reportData.NumberOfSNPs);
                    twGeno.WriteLine(sbGeno.ToString());
                }
            }
        }

        /// <summary>
        /// Replaces the contents of the file named by reportData.Filename with a fixed sentence; no
        /// table data is read.
        /// </summary>
        public void GenerateInstructionReport(IReportInformation reportData)
        {
            // This path is used as is, with no "_Custom" cut, so this method needs no marker in
            // the filename and overwrites that exact file.
            using (TextWriter twInstr = new StreamWriter(reportData.Filename, false))
            {
                StringBuilder sbInstr;
                sbInstr = new StringBuilder();
                // The string ends in two newlines and WriteLine adds a terminator, so the sentence
                // is followed by three line breaks in total.
                sbInstr.Append("The dChip GT Input Reports have been created " 
                    + "in the BeadStudio project directory.\n\n");
                twInstr.WriteLine(sbInstr.ToString());
            }
        }

        /// <summary>
        /// The getter returns the plugin itself; the setter discards whatever is assigned, so
        /// setting it has no effect.
        /// </summary>
        public override object ReportProperties
        {
            get
            {
                return this;
            }
            set
            {
            }
        }
        #endregion
    }


    /// <summary>
    /// Writes only the normalized intensity and call file, doing the same work as
    /// dChipGTInputReports.GenerateNormIntensitiesReport in one standalone plugin.
    /// </summary>
    public class dChipNormIntensitiesReport : ReportPlugin
    {
        #region Constructor(s)
        
        public dChipNormIntensitiesReport()
        {
        }

        #endregion

        #region Overrides of Object
        public override String ToString()
        {
            return "I am an object of Type: " + this.GetType().FullName;
        }
        #endregion

        #region Overrides of ReportPlugin

        public override string Name
        {
            get
            {
                return "dChipNormIntensitiesReport";
            }
        }

        /// <summary>
        /// Same text as dChipGTInputReports.FilenameSuffixNormIntensities, so both plugins produce
        /// the same path for one input filename.
        /// </summary>
        public String FilenameSuffix
        {
            get
            {
                return "dChip_norm_intensity_and_call_data.txt";
            }
        }

        public override string Author
        {
            get
            {
                return "Example Vendor Corp.";
            }
        }

        public override string Company
        {
            get
            {
                return "Example Vendor Corp.";
            }
        }

        public override string Version
        {
            get
            {
                return "1.0.0";
            }
        }

        public override string CreateDate
        {
            get
            {
                return "05 Apr 2007";
            }
        }

        /// <summary>
        /// Cuts the filename, writes the per-sample heading, then one row per SNP, all inside a
        /// single writer. The "_Custom" precondition applies as in the combined class.
        /// </summary>
        public override void GenerateReport(IReportInformation reportData)
        {
            int i = reportData.Filename.LastIndexOf("_Custom");
            string filename = reportData.Filename.Substring(0, i) 
                + "_" + FilenameSuffix;

            reportData.UpdateProgressMessage("Writing output to " + filename);
            
            using (TextWriter tw = new StreamWriter(filename, false))
            {
                // Write column headings ///////////////////////////////////////
                
                ISampleTable sampleInfo;
                sampleInfo = reportData.GetSampleTableInformation();

                String headings;
                headings = "Name\t";
                
                // Three heading cells per sample, with a tab only between samples; two samples
                // give "Name\tS1\tS1 call\tSE\tS2\tS2 call\tSE".
                for (int sampId = 0; sampId < reportData.NumberOfSamples; sampId ++)
                {
                    String sampID;
                    sampID = sampleInfo.GetSampleData(sampId, "Sample ID").ToString();
                    headings += sampID + "\t" + sampID 
                        + " call\tSE";
                    if (sampId < reportData.NumberOfSamples - 1)
                    {
                        headings += "\t";
                    }
                }
                tw.WriteLine(headings);

                // Write Sample Data ///////////////////////////////////////////
                
                IFullDataTable fullDataTableInfo;
                fullDataTableInfo = reportData.GetFullDataTableInformation();

                ISNPTable snpInfo;
                snpInfo = reportData.GetSNPTableInformation();
            
                // With zero SNPs the loop body never runs, so no row is written and no percent is
                // computed.
                for (int snpId = 0; snpId < reportData.NumberOfSNPs; snpId ++)
                {
                    // The SNP names
                    String snpName;
                    snpName = snpInfo.GetSNPData(snpId, "Name").ToString();

                    StringBuilder sbSNP = new StringBuilder();
                    sbSNP.Append(snpName);
                    sbSNP.Append("\t");

                    // Every 200th SNP sends snpId*100/NumberOfSNPs as an integer; with 1000 SNPs
                    // the last update is 80.
                    if (snpId % 200 == 0)
                        reportData.UpdateProgressPercent(snpId * 100 / reportData.NumberOfSNPs);

                    // The Intensities            
                    for (int sampId = 0; sampId < reportData.NumberOfSamples; sampId ++)
                    {
                        // The X, Y and Call
                        String xStr, yStr, call;
                        // The order X, call, Y must stay in step with the three heading cells
                        // written per sample.
                        xStr = fullDataTableInfo.GetFullDataTableData(snpId, sampId, "X").ToString();
                        call = fullDataTableInfo.GetFullDataTableData(snpId, sampId, "GType").ToString();
                        yStr = fullDataTableInfo.GetFullDataTableData(snpId, sampId, "Y").ToString();

                        // The File Record
                        sbSNP.Append(xStr);
                        sbSNP.Append("\t");
                        sbSNP.Append(call);
                        sbSNP.Append("\t");
                        sbSNP.Append(yStr);
                        if (sampId < reportData.NumberOfSamples - 1)
                        {
                            sbSNP.Append("\t");
                        }
                    }
                    tw.WriteLine(sbSNP.ToString());
                }
            }
        }


        public override object ReportProperties
        {
            get
            {
                return this;
            }
            set
            {
            }
        }
        #endregion
    }

    /// <summary>
    /// Writes only the raw intensity and call file, doing the same work as
    /// dChipGTInputReports.GenerateRawIntensitiesReport.
    /// </summary>
    public class dChipRawIntensitiesReport : ReportPlugin
    {
        #region Constructor(s)
        
        public dChipRawIntensitiesReport()
        {
        }

        #endregion

        #region Overrides of Object
        public override String ToString()
        {
            return "I am an object of Type: " + this.GetType().FullName;
        }
        #endregion

        #region Overrides of ReportPlugin

        public override string Name
        {
            get
            {
                return "dChipRawIntensitiesReport";
            }
        }

        /// <summary>
        /// Same text as dChipGTInputReports.FilenameSuffixRawIntensities, so both plugins target
        /// one path for a given input filename.
        /// </summary>
        public String FilenameSuffix
        {
            get
            {
                return "dChip_raw_intensity_and_call_data.txt";
            }
        }

        public override string Author
        {
            get
            {
                return "Example Vendor Corp.";
            }
        }

        public override string Company
        {
            get
            {
                return "Example Vendor Corp.";
            }
        }

        public override string Version
        {
            get
            {
                return "1.0.0";
            }
        }

        public override string CreateDate
        {
            get
            {
                return "05 Apr 2007";
            }
        }

        /// <summary>
        /// Same flow as the normalized plugin: cut the "_Custom" filename, write three heading
        /// cells per sample, then one row per SNP. It reads the raw columns.
        /// </summary>
        public override void GenerateReport(IReportInformation reportData)
        {
            int i = reportData.Filename.LastIndexOf("_Custom");
            string filename = reportData.Filename.Substring(0, i) 
                + "_" + FilenameSuffix;

            reportData.UpdateProgressMessage("Writing output to " + filename);
            
            using (TextWriter tw = new StreamWriter(filename, false))
            {
                // Write column headings ///////////////////////////////////////
                
                ISampleTable sampleInfo;
                sampleInfo = reportData.GetSampleTableInformation();

                String headings;
                headings = "Name\t";
                
                for (int sampId = 0; sampId < reportData.NumberOfSamples; sampId ++)
                {
                    String sampID;
                    sampID = sampleInfo.GetSampleData(sampId, "Sample ID").ToString();
                    headings += sampID + "\t" + sampID 
                        + " call\tSE";
                    if (sampId < reportData.NumberOfSamples - 1)
                    {
                        headings += "\t";
                    }
                }
                tw.WriteLine(headings);

                // Write Sample Data ///////////////////////////////////////////
                
                IFullDataTable fullDataTableInfo;
                fullDataTableInfo = reportData.GetFullDataTableInformation();

                ISNPTable snpInfo;
                snpInfo = reportData.GetSNPTableInformation();
            
                for (int snpId = 0; snpId < reportData.NumberOfSNPs; snpId ++)
                {
                    // The SNP names
                    String snpName;
                    snpName = snpInfo.GetSNPData(snpId, "Name").ToString();

                    StringBuilder sbSNP = new StringBuilder();
                    sbSNP.Append(snpName);
                    sbSNP.Append("\t");

                    if (snpId % 200 == 0)
                        reportData.UpdateProgressPercent(snpId * 100 / reportData.NumberOfSNPs);

                    // The Intensities            
                    for (int sampId = 0; sampId < reportData.NumberOfSamples; sampId ++)
                    {
                        // The X, Y and Call
                        String xRawStr, yRawStr, call;
                        // "X Raw" and "Y Raw" are the only differences from the normalized plugin;
                        // the call column and the tab layout are the same.
                        xRawStr = fullDataTableInfo.GetFullDataTableData(snpId, sampId, "X Raw").ToString();
                        call = fullDataTableInfo.GetFullDataTableData(snpId, sampId, "GType").ToString();
                        yRawStr = fullDataTableInfo.GetFullDataTableData(snpId, sampId, "Y Raw").ToString();

                        // The File Record
                        sbSNP.Append(xRawStr);
                        sbSNP.Append("\t");
                        sbSNP.Append(call);
                        sbSNP.Append("\t");
                        sbSNP.Append(yRawStr);
                        if (sampId < reportData.NumberOfSamples - 1)
                        {
                            sbSNP.Append("\t");
                        }
                    }
                    tw.WriteLine(sbSNP.ToString());
                }
            }
        }


        public override object ReportProperties
        {
            get
            {
                return this;
            }
            set
            {
            }
        }
        #endregion
    }



    /// <summary>
    /// Writes only the sample-info file, doing the same work as
    /// dChipGTInputReports.GenerateSampleInfoReport.
    /// </summary>
    public class dChipSampleInfoReport : ReportPlugin
    {
        #region Constructor(s)
        
        public dChipSampleInfoReport()
        {
        }

        #endregion

        #region Overrides of Object
        public override String ToString()
        {
            return "I am an object of Type: " + this.GetType().FullName;
        }
        #endregion

        #region Overrides of ReportPlugin


        public override string Name
        {
            get
            {
                return "dChipSampleInfoReport";
            }
        }

        /// <summary>
        /// Same text as dChipGTInputReports.FilenameSuffixSampleInfo, so the two plugins write the
        /// same file for one input filename.
        /// </summary>
        public String FilenameSuffix
        {
            get
            {
                return "dChip_sample_info.txt";
            }
        }

        public override string Author
        {
            get
            {
                return "Example Vendor Corp.";
            }
        }

        public override string Company
        {
            get
            {
                return "Example Vendor Corp.";
            }
        }

        public override string Version
        {
            get
            {
                return "1.0.0";
            }
        }

        public override string CreateDate
        {
            get
            {
                return "05 Apr 2007";
            }
        }

        /// <summary>
        /// Writes the heading, then one row per sample. A missing ploidy column gives "2" for every
        /// row, and a negative ploidy gives an empty cell.
        /// </summary>
        public override void GenerateReport(IReportInformation reportData)
        {
            int i = reportData.Filename.LastIndexOf("_Custom");
            string filename = reportData.Filename.Substring(0, i)
                + "_" + FilenameSuffix;

            reportData.UpdateProgressMessage("Writing output to " + filename);
            
            using (TextWriter tw = new StreamWriter(filename, false))
            {
                String output;
                /* --- Headings --- */
                output = "Array\tName\tGender\tPloidy(numeric)";
                tw.WriteLine(output);

                ISampleTable sampleInfo;
                sampleInfo = reportData.GetSampleTableInformation();

                bool hasPloidy = false;

                // Looked up once; when the column is absent, GetSampleData is never asked for
                // "Ploidy(numeric)".
                if (sampleInfo.IndependentColumnIndex("Ploidy(numeric)") >= 0)
                {
                    hasPloidy = true;
                }

                for (int sampId = 0; sampId < reportData.NumberOfSamples; sampId ++)
                {
                    String sampID, gender, ploidy;
                    sampID = sampleInfo.GetSampleData(sampId, "Sample ID").ToString();
                    gender = sampleInfo.GetSampleData(sampId, "Gender").ToString();
                    if (hasPloidy)
                    {
                        ploidy = sampleInfo.GetSampleData(sampId, "Ploidy(numeric)").ToString();
                        // Throws FormatException on text that is not numeric, for example an empty
                        // value, which stops the report partway with the rows so far already
                        // written. Otherwise the original text is written unless the value is
                        // negative.
                        float ploi = Single.Parse(ploidy);
                        if (ploi < 0)
                        {
                            ploidy = "";
                        }
                    }
                    else
                    {
                        ploidy = "2";
                    }

                    StringBuilder sbSample;
                    sbSample = new StringBuilder();
                    sbSample.Append("Array" + (sampId + 1));
                    sbSample.Append("\t");
                    sbSample.Append(sampID);
                    sbSample.Append("\t");
                    sbSample.Append(gender);
                    sbSample.Append("\t");
                    sbSample.Append(ploidy);
                    tw.WriteLine(sbSample.ToString());
                }
            }
        }

        public override object ReportProperties
        {
            get
            {
                return this;
            }
            set
            {
            }
        }
        #endregion
    }



    /// <summary>
    /// Writes only the genome-info file, doing the same work as
    /// dChipGTInputReports.GenerateGenomeInfoReport.
    /// </summary>
    public class dChipGenomeInfoReport : ReportPlugin
    {
        #region Constructor(s)
        
        public dChipGenomeInfoReport()
        {
        }

        #endregion

        #region Overrides of Object
        public override String ToString()
        {
            return "I am an object of Type: " + this.GetType().FullName;
        }
        #endregion

        #region Overrides of ReportPlugin


        public override string Name
        {
            get
            {
                return "dChipGenomeInfoReport";
            }
        }

        public String FilenameSuffix
        {
            get
            {
                return "dChip_genome_info.txt";
            }
        }

        public override string Author
        {
            get
            {
                return "Example Vendor Corp.";
            }
        }

        public override string Company
        {
            get
            {
                return "Example Vendor Corp.";
            }
        }

        public override string Version
        {
            get
            {
                return "1.0.0";
            }
        }

        public override string CreateDate
        {
            get
            {
                return "05 Apr 2007";
            }
        }

        /// <summary>
        /// Cuts the "_Custom" filename, writes the three-column heading, then one name, chromosome
        /// and position row per SNP.
        /// </summary>
        public override void GenerateReport(IReportInformation reportData)
        {
            int i = reportData.Filename.LastIndexOf("_Custom");
            string filename = reportData.Filename.Substring(0, i) 
                + "_" + FilenameSuffix;

            reportData.UpdateProgressMessage("Writing output to " + filename);
            using (TextWriter tw = new StreamWriter(filename, false))
            {
                String output;
                /* --- Headings --- */
                output = "probe set\tChromosome\tPosition";
                tw.WriteLine(output);

                ISNPTable snpInfo;
                snpInfo = reportData.GetSNPTableInformation();

                // Each SNP row needs three lookups by column name ("Name", "Chr", "Position") on
                // the SNP table fetched above the loop.
                for (int snpId = 0; snpId < reportData.NumberOfSNPs; snpId ++)
                {
                    String snpName;
                    snpName = snpInfo.GetSNPData(snpId, "Name").ToString();

                    String chr;
                    chr = snpInfo.GetSNPData(snpId, "Chr").ToString();

                    String position;
                    position = snpInfo.GetSNPData(snpId, "Position").ToString();

                    StringBuilder sbGeno;
                    sbGeno = new StringBuilder();
                    sbGeno.Append(snpName);
                    sbGeno.Append("\t");
                    sbGeno.Append(chr);
                    sbGeno.Append("\t");
                    sbGeno.Append(position);
                    // Integer progress every 200 SNPs. With 250 SNPs only snpId 0 and 200 trigger,
                    // giving 0 and 80 percent.
                    if (snpId % 200 == 0)
                        reportData.UpdateProgressPercent(snpId * 100 / reportData.NumberOfSNPs);
                    tw.WriteLine(sbGeno.ToString());
                }
            }
        }


        public override object ReportProperties
        {
            get
            {
                return this;
            }
            set
            {
            }
        }
        #endregion
    }
}
