using global::System;
using global::System.Collections.Generic;
using global::System.Linq;

using Ins = global::Insert;
using Pro = global::Project;

namespace IXSANIA._0 {
    static class Program {
        [STAThread]
        static void Main(string[] args) {
            // Any argument at all goes to Insert; none opens Project instead.
            if (args.Length > 0)
                Ins.Program.Main(args);
            else
                Pro.Program.Main();
        }
    }
}
