/*
 * Generates a fixed-text INF driver setup file for one of two USB HID interfaces, writes it into a
 * shared USB folder under Program Files, and reports the outcome on a status label. Each button
 * handler builds the folder path from the Windows drive and picks the "(x86)" folder if it exists,
 * otherwise the plain one. It records that choice in systemBitness, asks before overwriting an
 * existing file, and then calls its matching writer method. The two writers emit the same sections
 * except for the DriverVer date, the hardware ID line and the device description. A written file
 * or a missing folder starts timer1, whose tick puts back the idle label text and stops the timer,
 * so status messages stay visible for one interval.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Security;
using Microsoft.Win32;
using System.Runtime.InteropServices;


namespace Cylaria
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds the controls and wires the Load, Click and Tick handlers declared in the designer
        /// part; every handler below relies on label1 and timer1 created there.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // timer1_Tick writes this same idle text, so both strings must be changed together or
            // the label will differ after a status message clears.
            label1.Text = "Create Driver file for JALRATIX KNX-USB interface";
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Writes the non-RF INF file ("GalmeTix USB.inf") after choosing which Program Files
        /// folder to use.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            string configFilePath32Bit;
            string configFilePath64Bit;
            string windir;

            // Substring(0, 2) keeps only the drive letter and colon of the Windows folder, e.g.
            // "C:\Windows" gives "C:", so both candidate paths start at the root of that drive.
            windir = System.Environment.GetEnvironmentVariable("windir");

            configFilePath32Bit = windir.Substring(0, 2) + "\\Program Files\\Common Files\\EIBA sc\\Falcon\\USB";
            configFilePath64Bit = windir.Substring(0, 2) + "\\Program Files (x86)\\Common Files\\EIBA sc\\Falcon\\USB";

            // The "(x86)" folder is tested first, so if it exists the plain Program Files folder
            // is never examined; bitness is inferred only from which folder exists, not queried
            // from the system.
            if (Directory.Exists(configFilePath64Bit))
            {
                // Set before CreateInfFile runs because the writer copies this field into its
                // success message.
                systemBitness = "64Bit";
                configFilePath64Bit = configFilePath64Bit + "\\GalmeTix USB.inf";
                if (File.Exists(configFilePath64Bit))
                {
                    DialogResult result;
                    // Answering No leaves the existing file, the label and the timer untouched, so
                    // nothing on screen changes.
                    result = MessageBox.Show("The driver is exist,do you want to replace it?", "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                        CreateInfFile(configFilePath64Bit);
                }
                else
                {
                    CreateInfFile(configFilePath64Bit);
                }
            }
            else
            {
                systemBitness = "32Bit";
                // Reached only when the "(x86)" folder is absent, so systemBitness is already
                // "32Bit" here even if this folder turns out to be missing too.
                if (Directory.Exists(configFilePath32Bit))
                {
                    configFilePath32Bit = configFilePath32Bit + "\\GalmeTix USB.inf";
                    if (File.Exists(configFilePath32Bit))
                    {
                        DialogResult result;
                        result = MessageBox.Show("The driver is exist,do you want to replace it?", "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        if (result == DialogResult.Yes)
                            CreateInfFile(configFilePath32Bit);
                    }
                    else
                    {
                        CreateInfFile(configFilePath32Bit);
                    }
                }
                else
                {
                    // Neither folder exists, so no file is written: the user is asked about the
                    // host software, and the error text stays on the label until the timer's first
                    // tick.
                    MessageBox.Show("Do you install EST software or Falcon Runtime ?");
                    label1.Text = "ERROR:Driver can't be created !" ;
                    timer1.Start();
                }
            }
        }

        /// <summary>
        /// Writes the non-RF driver file to configurepath, replacing any previous content, and then
        /// reports success on the label. The text is fixed apart from nothing at all: no parameter
        /// but the path affects it. An IO or access exception from File.Create or the writer
        /// propagates out through the click handler that called it.
        /// </summary>
        private void CreateInfFile(string configurepath)
        {
            StreamWriter configurefile = null;

            // File.Create creates the file or truncates it to zero length, and its handle is
            // closed at once so the StreamWriter below can open the same path.
            File.Create(configurepath).Close();

            // This StreamWriter constructor encodes as UTF-8, so the non-ASCII text in the
            // manufacturer section line is stored as UTF-8 bytes.
            configurefile = new StreamWriter(configurepath);

            configurefile.WriteLine("[Version]");
            configurefile.WriteLine("Signature=$CHICAGO$");
            configurefile.WriteLine("Provider=%ProviderName%");
            configurefile.WriteLine("DriverVer=01/04/2013,3.2.2.1");
            // Class and ClassGUID are identical in CreateRFInfFile; changing one file's pair
            // without the other puts the two interfaces in different device classes.
            configurefile.WriteLine("Class=KNXNET");
            configurefile.WriteLine("ClassGUID={01F95DC2-D064-47bc-83DD-19CE43587D2E}");

            configurefile.WriteLine("");
            configurefile.WriteLine("[SourceDisksNames]");
            configurefile.WriteLine("1=\"Generic Installation Disk\",,,");

            configurefile.WriteLine("");
            configurefile.WriteLine("[SourceDisksFiles]");
            configurefile.WriteLine("KnxnetClass.dll=1,");

            configurefile.WriteLine("");
            configurefile.WriteLine("[DestinationDirs]");
            configurefile.WriteLine("KNXClassFiles=11");

            configurefile.WriteLine("");
            configurefile.WriteLine("[ClassInstall32]");
            configurefile.WriteLine("AddReg=KNXClassAddReg");
            configurefile.WriteLine("CopyFiles=KNXClassFiles");

            configurefile.WriteLine("");
            configurefile.WriteLine("[KNXClassAddReg]");
            // Each %name% token is resolved from the [Strings] sections at the end of the file, so
            // every token used must be defined there.
            configurefile.WriteLine("HKR,,,,%DeviceClassName%");
            configurefile.WriteLine("HKR,,Icon,,\"0\"");
            configurefile.WriteLine("HKR,,EnumPropPages32,,\"KnxnetClass.dll,KnxnetPropertyPageProvider\"");

            configurefile.WriteLine("");
            configurefile.WriteLine("[KNXClassFiles]");
            configurefile.WriteLine("KnxnetClass.dll,,,2");

            configurefile.WriteLine("");
            configurefile.WriteLine("[Manufacturer]");
            configurefile.WriteLine("%ManufacturerName% = GalmeTix");

            configurefile.WriteLine("");
            // The bracketed section name must equal the name given after "=" on the [Manufacturer]
            // line above, or the device entry in it is not found.
            configurefile.WriteLine("[GalmeTix];与厂商名称一致");
            // This hardware ID line is what ties the file to one device; CreateRFInfFile writes a
            // different ID here, which is the functional difference between the two files.
            configurefile.WriteLine("%DeviceDesc%=KNXUSB_Inst,, HID\\VID_5920&PID_1314");


            configurefile.WriteLine("");
            configurefile.WriteLine("[KNXUSB_Inst]");
            configurefile.WriteLine("; Do nothing for raw HID Devices that do not need a parser.");

            configurefile.WriteLine("");
            configurefile.WriteLine("[KNXUSB_Inst.HW]");
            configurefile.WriteLine("AddReg=KNXUSB_AddReg");

            configurefile.WriteLine("");
            configurefile.WriteLine("[KNXUSB_AddReg]");
            configurefile.WriteLine("HKR,,InterfaceType,0x00010001,3");

            configurefile.WriteLine("");
            // [Strings] holds the default values and [Strings.0407] a locale-specific copy with
            // the same values, so any edit to one should be repeated in the other.
            configurefile.WriteLine("[Strings]");
            configurefile.WriteLine("ProviderName     = \"GalmeTixProduct\"");
            configurefile.WriteLine("ManufacturerName = \"GalmeTix\"");
            configurefile.WriteLine("DeviceDesc       = \"KNX-USB Interface(K-BUS)\"");
            configurefile.WriteLine("DeviceClassName  = \"KNX Network Devices\"");

            configurefile.WriteLine("");
            configurefile.WriteLine("[Strings.0407]");
            configurefile.WriteLine("ProviderName     = \"GalmeTixProduct\"");
            configurefile.WriteLine("ManufacturerName = \"GalmeTix\"");
            configurefile.WriteLine("DeviceDesc       = \"KNX-USB Interface(K-BUS)\"");
            configurefile.WriteLine("DeviceClassName  = \"KNX Network Devices\"");

            // Close flushes the buffered text; until it runs, the file on disk may still be empty
            // or partial.
            configurefile.Close();

            // systemBitness holds whatever the calling click handler set just before this call.
            label1.Text = "Your system is " + systemBitness + ".The driver create successfully!";
            // Starts the 5000 ms timer so the success message is replaced by the idle text after
            // one interval.
            timer1.Start();

        }

        /// <summary>
        /// Writes the RF interface's driver file. It matches CreateInfFile line for line except for
        /// the DriverVer date, the hardware ID and the DeviceDesc text, so any change to a shared
        /// section has to be made in both methods.
        /// </summary>
        private void CreateRFInfFile(string configurepath)
        {
            StreamWriter configurefile = null;

            File.Create(configurepath).Close();

            configurefile = new StreamWriter(configurepath);

            configurefile.WriteLine("[Version]");
            configurefile.WriteLine("Signature=$CHICAGO$");
            configurefile.WriteLine("Provider=%ProviderName%");
            configurefile.WriteLine("DriverVer=03/10/2013,3.2.2.1");
            configurefile.WriteLine("Class=KNXNET");
            configurefile.WriteLine("ClassGUID={01F95DC2-D064-47bc-83DD-19CE43587D2E}");

            configurefile.WriteLine("");
            configurefile.WriteLine("[SourceDisksNames]");
            configurefile.WriteLine("1=\"Generic Installation Disk\",,,");

            configurefile.WriteLine("");
            configurefile.WriteLine("[SourceDisksFiles]");
            configurefile.WriteLine("KnxnetClass.dll=1,");

            configurefile.WriteLine("");
            configurefile.WriteLine("[DestinationDirs]");
            configurefile.WriteLine("KNXClassFiles=11");

            configurefile.WriteLine("");
            configurefile.WriteLine("[ClassInstall32]");
            configurefile.WriteLine("AddReg=KNXClassAddReg");
            configurefile.WriteLine("CopyFiles=KNXClassFiles");

            configurefile.WriteLine("");
            configurefile.WriteLine("[KNXClassAddReg]");
            configurefile.WriteLine("HKR,,,,%DeviceClassName%");
            configurefile.WriteLine("HKR,,Icon,,\"0\"");
            configurefile.WriteLine("HKR,,EnumPropPages32,,\"KnxnetClass.dll,KnxnetPropertyPageProvider\"");

            configurefile.WriteLine("");
            configurefile.WriteLine("[KNXClassFiles]");
            configurefile.WriteLine("KnxnetClass.dll,,,2");

            configurefile.WriteLine("");
            configurefile.WriteLine("[Manufacturer]");
            configurefile.WriteLine("%ManufacturerName% = GalmeTix");

            configurefile.WriteLine("");
            configurefile.WriteLine("[GalmeTix];与厂商名称一致");
            // Differs from the hardware ID written by CreateInfFile; this line decides which
            // device the RF file applies to.
            configurefile.WriteLine("%DeviceDesc%=KNXUSB_Inst,, HID\\VID_5920&PID_1413");


            configurefile.WriteLine("");
            configurefile.WriteLine("[KNXUSB_Inst]");
            configurefile.WriteLine("; Do nothing for raw HID Devices that do not need a parser.");

            configurefile.WriteLine("");
            configurefile.WriteLine("[KNXUSB_Inst.HW]");
            configurefile.WriteLine("AddReg=KNXUSB_AddReg");

            configurefile.WriteLine("");
            configurefile.WriteLine("[KNXUSB_AddReg]");
            configurefile.WriteLine("HKR,,InterfaceType,0x00010001,3");

            configurefile.WriteLine("");
            configurefile.WriteLine("[Strings]");
            configurefile.WriteLine("ProviderName     = \"GalmeTixProduct\"");
            configurefile.WriteLine("ManufacturerName = \"GalmeTix\"");
            configurefile.WriteLine("DeviceDesc       = \"KNX-USBRF Interface(K-BUS)\"");
            configurefile.WriteLine("DeviceClassName  = \"KNX Network Devices\"");

            configurefile.WriteLine("");
            configurefile.WriteLine("[Strings.0407]");
            configurefile.WriteLine("ProviderName     = \"GalmeTixProduct\"");
            configurefile.WriteLine("ManufacturerName = \"GalmeTix\"");
            configurefile.WriteLine("DeviceDesc       = \"KNX-USBRF Interface(K-BUS)\"");
            configurefile.WriteLine("DeviceClassName  = \"KNX Network Devices\"");

            configurefile.Close();

            // systemBitness here is the value button2_Click set just before calling this method.
            label1.Text = "Your system is " + systemBitness + ".The driver create successfully!";
            timer1.Start();
        }

        /// <summary>
        /// Acts as a one-shot reset: the first tick restores the idle text and stops the timer, so
        /// it does not fire again until some handler calls Start.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            label1.Text = "Create Driver file for JALRATIX KNX-USB interface";
            timer1.Stop();
        }

        /// <summary>
        /// Mirrors button1_Click, differing only in the file name and in calling CreateRFInfFile;
        /// the two INF files have distinct names, so both can sit in the same folder without one
        /// overwriting the other.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            string configFilePath32Bit;
            string configFilePath64Bit;
            string windir;

            windir = System.Environment.GetEnvironmentVariable("windir");

            configFilePath32Bit = windir.Substring(0, 2) + "\\Program Files\\Common Files\\EIBA sc\\Falcon\\USB";
            configFilePath64Bit = windir.Substring(0, 2) + "\\Program Files (x86)\\Common Files\\EIBA sc\\Falcon\\USB";

            if (Directory.Exists(configFilePath64Bit))
            {
                systemBitness = "64Bit";
                // The RF file name keeps this file separate from the one written by button1_Click
                // in the same folder.
                configFilePath64Bit = configFilePath64Bit + "\\GalmeTix USBRF.inf";
                if (File.Exists(configFilePath64Bit))
                {
                    DialogResult result;
                    result = MessageBox.Show("The driver is exist,do you want to replace it?", "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                        CreateRFInfFile(configFilePath64Bit);
                }
                else
                {
                    CreateRFInfFile(configFilePath64Bit);
                }
            }
            else
            {
                systemBitness = "32Bit";
                if (Directory.Exists(configFilePath32Bit))
                {
                    configFilePath32Bit = configFilePath32Bit + "\\GalmeTix USBRF.inf";
                    if (File.Exists(configFilePath32Bit))
                    {
                        DialogResult result;
                        result = MessageBox.Show("The driver is exist,do you want to replace it?", "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        if (result == DialogResult.Yes)
                            CreateRFInfFile(configFilePath32Bit);
                    }
                    else
                    {
                        CreateRFInfFile(configFilePath32Bit);
                    }
                }
                else
                {
                    MessageBox.Show("Do you install EST software or Falcon Runtime ?");
                    label1.Text = "ERROR:Driver can't be created !";
                    timer1.Start();
                }
            }
        }
    }
}
