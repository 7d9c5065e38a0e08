/*
 * Tests for Form1 that run it against a throwaway folder used as the current directory, then check
 * which Falcon USB folder each button writes its .inf file into and what the label shows. Each
 * test builds only the folders it needs, clicks a button through a helper that answers any message
 * box, and reads the form's private controls by reflection. The constructor and Dispose change the
 * process's current directory and the windir variable, so the tests must not run in parallel.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cylaria.Tests
{
    /// <summary>
    /// Drives the real Form1 in a fresh temporary folder that serves as the system drive; the
    /// Falcon USB folders a test needs are made there.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        const string Idle = "Create Driver file for JALRATIX KNX-USB interface";
        const string Success64 = "Your system is 64Bit.The driver create successfully!";
        const string Success32 = "Your system is 32Bit.The driver create successfully!";
        const string Folder64 = "Program Files (x86)/Common Files/EIBA sc/Falcon/USB";
        const string Folder32 = "Program Files/Common Files/EIBA sc/Falcon/USB";

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own empty folder named
        /// with a new GUID.
        /// </summary>
        readonly string drive = Path.Combine(Path.GetTempPath(), "cylaria-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can step out of the temp folder before deleting it.
        /// </summary>
        readonly string oldFolder = Directory.GetCurrentDirectory();
        readonly Form1 form;

        public Form1Tests()
        {
            Directory.CreateDirectory(drive);
            Directory.SetCurrentDirectory(drive);
            // The relative path resolves against the current directory, which is now the temp
            // folder.
            Environment.SetEnvironmentVariable("windir", ".\\Windows");
            form = new Form1();
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.SetCurrentDirectory(oldFolder);
            Directory.Delete(drive, true);
        }

        T Field<T>(string name)
        {
            // Reads a private instance field of the form; a wrong name makes GetField return null
            // and the call throws.
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        string Label { get { return Field<Label>("label1").Text; } }

        string MakeFolder(string folder)
        {
            return Directory.CreateDirectory(Path.Combine(drive, folder)).FullName;
        }

        /// <summary>
        /// Clicks the button; a message box it brings up is answered with answer, or closed with
        /// Cancel when no answer is given, so a box that should not come up fails the test, not hangs it.
        /// </summary>
        bool Click(string button, DialogResult answer = DialogResult.Cancel)
        {
            // Stays false when no other form opens during the click, which lets callers assert
            // that no box came up.
            bool answered = false;
            // Polls every 100 ms on the UI thread; PerformClick blocks until the handler returns,
            // and the ticks still run while a modal box pumps messages.
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open != form)
                    {
                        timer.Stop();
                        answered = true;
                        // Setting DialogResult on a modally shown form ends its modal loop with
                        // that result.
                        open.DialogResult = answer;
                        return;
                    }
                }
            };
            timer.Start();
            Field<Button>(button).PerformClick();
            timer.Dispose();
            return answered;
        }

        [Fact]
        public void StartShowsWindowWithIdleText()
        {
            Assert.Equal("JALRATIX knx usb interface Driver", form.Text);
            Assert.NotNull(form.Icon);
            Assert.Equal(Idle, Label);
        }

        [Fact]
        public void WiredButtonWritesInfInto64BitFolder()
        {
            string folder = MakeFolder(Folder64);
            string plain = MakeFolder(Folder32);

            // False means the write went through without any message box.
            Assert.False(Click("button1"));

            Assert.Contains("%DeviceDesc%=KNXUSB_Inst,, HID\\VID_5920&PID_1314", File.ReadAllText(Path.Combine(folder, "GalmeTix USB.inf")));
            // When the x86 folder exists, the plain Program Files folder gets no file.
            Assert.Empty(Directory.GetFiles(plain));
            Assert.Equal(Success64, Label);
        }

        [Fact]
        public void RfButtonWritesRfInf()
        {
            string folder = MakeFolder(Folder64);

            Assert.False(Click("button2"));

            Assert.Contains("%DeviceDesc%=KNXUSB_Inst,, HID\\VID_5920&PID_1413", File.ReadAllText(Path.Combine(folder, "GalmeTix USBRF.inf")));
            Assert.Equal(Success64, Label);
        }

        [Fact]
        public void TimerPutsIdleTextBackAfterMessage()
        {
            MakeFolder(Folder64);
            Click("button1");
            Assert.Equal(Success64, Label);

            // Pumps messages for up to 8 seconds so the form's timer1 can tick and restore the
            // text.
            DateTime end = DateTime.Now.AddSeconds(8);
            while (Label != Idle && DateTime.Now < end)
                Application.DoEvents();

            Assert.Equal(Idle, Label);
            Assert.False(Field<Timer>("timer1").Enabled);
        }

        [Theory]
        [InlineData("button1", "GalmeTix USB.inf")]
        [InlineData("button2", "GalmeTix USBRF.inf")]
        public void PlainProgramFilesUsedWhenX86FolderMissing(string button, string file)
        {
            string folder = MakeFolder(Folder32);

            Click(button);

            Assert.True(File.Exists(Path.Combine(folder, file)));
            // The form must not create the x86 folder when only the plain one exists.
            Assert.False(Directory.Exists(Path.Combine(drive, "Program Files (x86)")));
            Assert.Equal(Success32, Label);
        }

        [Theory]
        [InlineData("button1")]
        [InlineData("button2")]
        public void NoFalconFolderWritesNothingAndSaysError(string button)
        {
            // Answering OK confirms that an error box came up.
            Assert.True(Click(button, DialogResult.OK));

            // Neither a file nor any folder may be created under the drive.
            Assert.Empty(Directory.GetFileSystemEntries(drive));
            Assert.Equal("ERROR:Driver can't be created !", Label);
            // The timer is left running after the error message.
            Assert.True(Field<Timer>("timer1").Enabled);
        }

        [Theory]
        [InlineData("button1", "GalmeTix USB.inf", Folder64, DialogResult.No)]
        [InlineData("button1", "GalmeTix USB.inf", Folder32, DialogResult.Yes)]
        [InlineData("button2", "GalmeTix USBRF.inf", Folder64, DialogResult.Yes)]
        [InlineData("button2", "GalmeTix USBRF.inf", Folder32, DialogResult.No)]
        public void ExistingFileKeptOnNoAndReplacedOnYes(string button, string file, string folder, DialogResult answer)
        {
            string path = Path.Combine(MakeFolder(folder), file);
            File.WriteAllText(path, "old");

            Assert.True(Click(button, answer));

            // No keeps the old content and the idle text; Yes rewrites the file with new content
            // starting with [Version] and shows the success text for the folder's bitness.
            if (answer == DialogResult.No)
            {
                Assert.Equal("old", File.ReadAllText(path));
                Assert.Equal(Idle, Label);
            }
            else
            {
                Assert.StartsWith("[Version]", File.ReadAllText(path));
                Assert.Equal(folder == Folder64 ? Success64 : Success32, Label);
            }
        }
    }
}
