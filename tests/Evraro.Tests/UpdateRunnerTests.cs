/*
 * Runs the runner program embedded in the library on a prepared folder tree, checks that it moves
 * the synced files into the program's folder without touching the files already there, and that it
 * then starts the program with its argument.
 */
using System.Diagnostics;
using System.IO;
using Evraro.ProjectManage;
using Xunit;

namespace Evraro.Tests
{
    public class UpdateRunnerTests
    {
        [Fact]
        public void TheEmbeddedRunnerMovesTheSyncedFilesAndStartsTheProgram()
        {
            // A unique temporary root keeps runs apart; it is deleted at the end.
            string root = Path.Combine(Path.GetTempPath(), "run" + System.Guid.NewGuid().ToString("N"));
            string sync = Path.Combine(root, "sync");
            string app = Path.Combine(root, "my app");
            Directory.CreateDirectory(Path.Combine(sync, "data"));
            Directory.CreateDirectory(app);
            File.WriteAllText(Path.Combine(sync, "data", "cfg.txt"), "new");
            File.WriteAllText(Path.Combine(app, "old.txt"), "kept");
            string program = Path.Combine(app, "start.sh");
            // The script writes its arguments to a "started" file beside itself, which shows that
            // it ran and with what.
            File.WriteAllText(program, "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/started\"\n");
            Process.Start("chmod", "+x \"" + program + "\"").WaitForExit();
            string runner = Path.Combine(root, "runner.exe");
            // The runner exists only as embedded bytes, so it is written out before it can run.
            File.WriteAllBytes(runner, Embeded.URunApp);

            // The argument line ExeUpdate builds: the program's path with its spaces as '_'.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + runner + "\" Valvoro|1.0|start.sh|true|True|" + program.Replace(' ', '_') + "|False");
            // The runner takes the synced files from its working directory.
            info.WorkingDirectory = sync;
            info.UseShellExecute = false;
            using (Process process = Process.Start(info))
            {
                Assert.True(process.WaitForExit(30000));
                Assert.Equal(0, process.ExitCode);
            }

            // The new file arrived, the old one stayed, and the source copy is gone, so the files
            // were moved rather than copied.
            Assert.Equal("new", File.ReadAllText(Path.Combine(app, "data", "cfg.txt")));
            Assert.Equal("kept", File.ReadAllText(Path.Combine(app, "old.txt")));
            Assert.False(File.Exists(Path.Combine(sync, "data", "cfg.txt")));
            // The program starts after the runner exits, so its file is polled for up to five
            // seconds.
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(app, "started")); i++) System.Threading.Thread.Sleep(100);
            Assert.Equal("true", File.ReadAllText(Path.Combine(app, "started")).Trim());
            Directory.Delete(root, true);
        }
    }
}
