/*
 * Stand-in for the tools' hidden-string resources (SR.GetString with SR and SRID names). The
 * real resources hide the code's own strings from a reader; this stand-in never holds that text:
 * each id is its own name, and GetString answers that name.
 */
namespace Evraro.Tools
{
    internal static class SR
    {
        internal const string Process_CallErr = "Process_CallErr";
        internal const string ErrSuffix = "ErrSuffix";
        internal const string Config_ZipDecompressErr = "Config_ZipDecompressErr";

        internal static string GetString(string id)
        {
            return id;
        }
    }

    internal static class SRID
    {
        internal const string ConfigDescriptionAttribute = "ConfigDescriptionAttribute";
        internal const string Param16 = "Param16";
    }
}
