/*
 * Stand-in for the library's hidden-string table (u.eg). The real table hides the code's own
 * strings from a reader; this stand-in never holds that text: it answers a token made from the
 * id it is given, its digits.
 */
namespace Evraro.ProjectManage
{
    internal static class u
    {
        internal static string eg(int id)
        {
            return id.ToString();
        }
    }
}
