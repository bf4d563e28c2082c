/*
 * Routes startup by argument count: any arguments go to Insert.Program.Main, otherwise
 * Project.Program.Main runs without them.
 */
using System;

namespace IXSANIA._0 {
    static class Program {
        [STAThread]
        static void Main(string[] args) {
            if (args.Length > 0)
                Insert.Program.Main(args);
            else
                Project.Program.Main();
        }
    }
}
