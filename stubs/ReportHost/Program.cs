// Stand-in for the host program that loads the report plug-ins: with no arguments it lists them
// and their properties; with PLUGIN DATA_DIR REPORT_FILE it runs one on samples.txt and snps.txt.
using ReportHost;

if (args.Length == 0)
{
    foreach (var plugin in Host.Plugins())
    {
        Console.WriteLine(plugin.Name);
        var properties = plugin.ReportProperties;
        foreach (var property in properties.GetType().GetProperties())
            Console.WriteLine("  " + property.Name + " = " + property.GetValue(properties));
    }
    return 0;
}
if (args.Length != 3)
{
    Console.Error.WriteLine("usage: ReportHost [PLUGIN DATA_DIR REPORT_FILE]");
    return 2;
}
try
{
    Host.Find(args[0]).GenerateReport(new ReportData(args[2], args[1], Console.Out));
    return 0;
}
catch (Exception e)
{
    Console.Error.WriteLine("Report failed: " + e.GetType().Name + ": " + e.Message.ReplaceLineEndings(" "));
    return 1;
}
