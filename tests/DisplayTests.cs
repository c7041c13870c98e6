/*
 * Runs the display program through InitVice from the test's base directory, with the current
 * process as the till. It checks the shape of the returned ServerUri, IsOn before and after Close,
 * and the cases where InitVice returns null: a bad argument, a folder without the program, and a
 * program that never opens its IPC channel.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ViceController;
using Xunit;

namespace ViceController.Tests
{
    /// <summary>
    /// 通过InitVice启动副屏显示程序（stubs/ViceDisplay替身）、查询状态并关闭
    /// </summary>
    public class DisplayTests
    {
        private readonly ViceManagerForPB manager = new ViceManagerForPB();
        private readonly string folder = AppDomain.CurrentDomain.BaseDirectory;
        private readonly int tillId = Process.GetCurrentProcess().Id;

        [Fact]
        public void InitViceStartsAndCloseStopsTheDisplay()
        {
            ViceEntityForPB viceEntity = this.manager.InitVice(this.folder, "1.0", "B01", "P02", this.tillId, "till");
            try
            {
                Assert.Matches("^ipc://[0-9a-f-]{36}/" + this.tillId + "tillB01P02$", viceEntity.ServerUri);
                Assert.True(this.manager.IsOn(viceEntity));
            }
            finally
            {
                // Close runs even when an assertion fails, so the display does not keep running.
                this.manager.Close(viceEntity);
            }
            // Gives the display process time to exit before IsOn is checked again.
            Thread.Sleep(500);
            Assert.False(this.manager.IsOn(viceEntity));
        }

        [Fact]
        public void InitViceAnswersNullForMissingArgumentsOrProgram()
        {
            // In order: empty version, negative till process id, and a folder with no
            // ViceDisplay.exe.
            Assert.Null(this.manager.InitVice(this.folder, "", "B01", "P02", this.tillId, "till"));
            Assert.Null(this.manager.InitVice(this.folder, "1.0", "B01", "P02", -1, "till"));
            Assert.Null(this.manager.InitVice(Path.GetTempPath(), "1.0", "B01", "P02", this.tillId, "till"));
        }

        [Fact]
        public void InitViceGivesUpOnADisplayThatNeverOpensItsChannel()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string exe = Path.Combine(dir, "ViceDisplay.exe");
            // A shell script named ViceDisplay.exe records its own pid and sleeps for 60 seconds,
            // so it never opens a channel. It and chmod need a Unix-like host.
            File.WriteAllText(exe, "#!/bin/sh\necho $$ > \"$(dirname \"$0\")/pid\"\nexec sleep 60\n");
            Process.Start("chmod", "+x " + exe).WaitForExit();

            Stopwatch watch = Stopwatch.StartNew();
            Assert.Null(this.manager.InitVice(dir, "1.0", "B01", "P02", this.tillId, "till"));
            // InitVice is expected to wait at least 9 seconds for the channel before it gives up,
            // and to finish within 30.
            Assert.InRange(watch.Elapsed.TotalSeconds, 9, 30);

            Thread.Sleep(500);
            ViceEntityForPB hung = new ViceEntityForPB();
            hung.ViceProcessId = int.Parse(File.ReadAllText(Path.Combine(dir, "pid")).Trim());
            // An entity holding only the hung script's pid must report not running, so InitVice is
            // expected to have stopped the process when it gave up.
            Assert.False(this.manager.IsOn(hung));
            Directory.Delete(dir, true);
        }
    }
}
