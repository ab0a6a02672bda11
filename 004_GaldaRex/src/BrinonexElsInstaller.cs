/*
 * Registers a detector driver entry in the host's drivers.ini during setup and removes it again on
 * uninstall. Install trims TargetDir, reads the drivers.ini location from the PCS section of an
 * ini file in WinDir, copies the shipped drivers.ini there if none exists, checks the host
 * version, then adds a DriverN section unless one with the same Manufacturer and PROGID is already
 * listed. Uninstall locates the same file and blanks every matching section. DrvIniFile must be
 * opened before any search, add or remove call, and DRIVER_IDX holds the last match that
 * SearchIniEntry found.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Linq;
using System.Text;
using System.IO;

namespace GaldaRex
{

    [RunInstaller(true)]
    public partial class BrinonexElsInstaller : Installer
    {

        public InstallContext myInstallContext;
        private string DRIVERS_INI;
        /// <summary>
        /// Number suffix of the last matching section, without leading zeros; RemoveIniEntry builds
        /// the section name from it.
        /// </summary>
        private string DRIVER_IDX;
        private IniFile DrvIniFile;

        public BrinonexElsInstaller()
        {
            InitializeComponent();
        }

        public override void Install(IDictionary stateSaver)
        {
            string strTargetDir = Context.Parameters["TargetDir"];
            // Dropping a trailing backslash keeps the later "\\drivers.ini" concatenation to one
            // separator, e.g. "C:\App\" becomes "C:\App".
            if (strTargetDir.EndsWith("\\"))
                strTargetDir = strTargetDir.Substring(0, strTargetDir.Length - 1);

            base.Install(stateSaver);

            DRIVERS_INI = GetDriversINI();
            // GetDriversINI throws when no path is configured, so setup stops here before any
            // copy.
            if ( (DRIVERS_INI != "") &&  (!File.Exists(DRIVERS_INI) ))
            { //drivers.ini missing?
                //copy the drivers.ini shipped with the setup
                File.Copy(strTargetDir + "\\drivers.ini", DRIVERS_INI);
            }
            DrvIniFile = new IniFile(DRIVERS_INI);
            // SetAttributes replaces all attributes with Archive alone, which also clears a
            // read-only flag on the file, including one kept from the copied original.
            File.SetAttributes(DRIVERS_INI, FileAttributes.Archive);

            // CheckChemstationRev either returns true or throws, so the entry steps run whenever
            // the version check passes. AddIniEntry repeats the search itself, so the result of
            // the call below is not used.
            if (CheckChemstationRev())
            {
                SearchIniEntry();
                AddIniEntry();
            }
        }

        public override void Uninstall(IDictionary savedState)
        {
            // If GetDriversINI throws because no path is configured, the catch below ends
            // Uninstall after the base uninstall, leaving nothing to clean.
            base.Uninstall(savedState);

            String strWinDir = Context.Parameters["WinDir"];
            try
            {
                DRIVERS_INI = GetDriversINI();
            }
            catch (Exception)
            {
                // The host is gone already, and with it the drivers.ini that held the entry.
                return;
            }
            DrvIniFile = new IniFile(DRIVERS_INI);

            // RemoveIniEntry searches again in its own loop.
            if (SearchIniEntry())
            {
                RemoveIniEntry();
            }
        }

        private bool CheckChemstationRev()
        {
            string iniRev;
            string[] arrRev;
            string chemVer;
            string chemMaj, chemMin, chemRel1, chemRel2;

            // The ini file name is appended directly, so the WinDir parameter must already end
            // with a backslash.
            string strWinDir = Context.Parameters["WinDir"];
            IniFile chemIniFile = new IniFile(strWinDir + "Chemstation.ini");

            iniRev = chemIniFile.GetString("PCS", "Rev", "");

            // An empty or missing Rev value skips every check and the method returns true.
            if (iniRev != "")
            {
                try
                {
                    // Example: "B.02.01-SR1" splits into "B", "02" and "01-SR1"; the third part
                    // starts with "01" and has "-SR1" after it, so it passes. "B.02.01" fails
                    // because nothing follows "01". A value with two parts or fewer passes
                    // unchecked.
                    arrRev = iniRev.Split(Convert.ToChar("."));
                    if (arrRev.Count() > 2)
                    {
                        chemMaj = arrRev[0];
                        // Only the code of the first character is compared: lower than 66 is
                        // rejected, higher passes without looking at the rest.
                        if (Strings.Asc(chemMaj) == 66)
                        {
                            chemMin = arrRev[1];
                            if (Convert.ToInt32(chemMin) == 2)
                            {
                                chemRel1 = arrRev[2];
                                if (chemRel1.Count() >= 2)
                                {
                                    chemRel1 = chemRel1.Substring(0,2);
                                }
                                else
                                {
                                    chemRel1 = "";
                                }
                                // A third part shorter than two characters leaves chemRel1 empty,
                                // and Convert.ToInt32 then throws, which the catch turns into the
                                // retrieval error.
                                if (Convert.ToInt32(chemRel1) == 1)
                                {
                                    chemVer = arrRev[2];
                                    if (chemVer.Count() > 2)
                                    {
                                        chemRel2 = chemVer.Substring(2);
                                    }
                                    else
                                        chemRel2 = "";

                                    if (chemRel2 == "")
                                    {
                                        throw new Exception("The installed Chemstation version does not match the system requirements. Minimum B.02.01-SR1 is needed for this software to run.");
                                    }
                                }
                                else
                                    if (Convert.ToInt32(chemRel1) < 1)
                                {
                                    throw new Exception("The installed Chemstation version does not match the system requirements. Minimum B.02.01-SR1 is needed for this software to run.");
                                }

                            }
                            else
                                if (Convert.ToInt32(chemMin) < 2)
                            {
                                throw new Exception("The installed Chemstation version does not match the system requirements. Minimum B.02.01-SR1 is needed for this software to run.");
                            }
                        }
                        else
                            if (Strings.Asc(chemMaj) < 66)
                        {
                            throw new Exception("The installed Chemstation version does not match the system requirements. Minimum B.02.01-SR1 is needed for this software to run.");
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors are told apart by message text, so a change to the mismatch message
                    // must be made in every throw and in this comparison.
                    if (e.Message != "The installed Chemstation version does not match the system requirements. Minimum B.02.01-SR1 is needed for this software to run.")
                    {
                        throw new Exception("Error retrieving Chemstation version.");
                    }
                    else
                    {
                        throw new Exception("The installed Chemstation version does not match the system requirements. Minimum B.02.01-SR1 is needed for this software to run.");
                    }
                }
            }
            return true;
        }

        private string GetDriversINI()
        {   //Routine to retrieve Acquisition Path for Device Drivers

            string iniPath;
            string strWinDir = Context.Parameters["WinDir"];
            IniFile chemIniFile = new IniFile(strWinDir + "Chemstation.ini");

            iniPath = chemIniFile.GetString("PCS", "Path", "");
            if (iniPath == "")
            {
                throw new Exception("No Chemstation installed.");
            }



            // Also stores the path in the DRIVERS_INI field as a side effect.
            DRIVERS_INI = iniPath + "\\drivers\\GCI\\drivers.ini";

            return DRIVERS_INI;
        }

        private bool SearchIniEntry()
        {
            string strDriverNr;
            int iDrvCount;
            string DrvManufacturer;
            string DrvProgID;

            // A missing or zero GLOBAL Drivers count means no sections are scanned and the search
            // returns false.
            iDrvCount = DrvIniFile.GetInteger("GLOBAL", "Drivers", 0);
            if (iDrvCount > 0)
            {
                for (int n = 1; n <= iDrvCount; n++)
                {
                    // The "###" format writes no leading zeros, so index 1 gives "Driver1" and 12
                    // gives "Driver12".
                    strDriverNr = "Driver" + n.ToString("###");
                    DrvManufacturer = DrvIniFile.GetString(strDriverNr, "Manufacturer", "");
                    DrvProgID = DrvIniFile.GetString(strDriverNr, "PROGID", "");

                    // A match needs both Manufacturer and PROGID equal to the settings values;
                    // Name and the other keys are not compared.
                    if ((DrvManufacturer == GaldaRex.My.MySettingsProperty.Settings.Manufacturer) & (DrvProgID == GaldaRex.My.MySettingsProperty.Settings.PROGID))
                    {
                        DRIVER_IDX = n.ToString("###");
                        return true;
                    }
                }
            }

            return false;
        }

        private bool AddIniEntry()
        {
            int iDrvCount;
            string iDrvNStr;
            string strDriverNr;

            if (!SearchIniEntry())
            {
                // Example: Drivers=3 is rewritten as 4 and the new entry goes into section
                // Driver4.
                iDrvCount = DrvIniFile.GetInteger("GLOBAL", "Drivers", 0);
                iDrvCount = iDrvCount + 1;
                iDrvNStr = iDrvCount.ToString("###");

                DrvIniFile.WriteString("GLOBAL", "Drivers", iDrvNStr);

                strDriverNr = "Driver" + iDrvNStr;
                DrvIniFile.WriteString(strDriverNr, "Manufacturer", GaldaRex.My.MySettingsProperty.Settings.Manufacturer);
                DrvIniFile.WriteString(strDriverNr, "Name", GaldaRex.My.MySettingsProperty.Settings.Name);
                DrvIniFile.WriteString(strDriverNr, "ShortName", GaldaRex.My.MySettingsProperty.Settings.ShortName);
                DrvIniFile.WriteString(strDriverNr, "ProductID", GaldaRex.My.MySettingsProperty.Settings.ProductID);
                DrvIniFile.WriteString(strDriverNr, "Type", GaldaRex.My.MySettingsProperty.Settings.Type);
                DrvIniFile.WriteString(strDriverNr, "PROGID", GaldaRex.My.MySettingsProperty.Settings.PROGID);
                DrvIniFile.WriteString(strDriverNr, "DetectorID", GaldaRex.My.MySettingsProperty.Settings.DetectorID);
            }

            // Returns false whether or not an entry was written.
            return false;
        }

        private object RemoveIniEntry()
        {
            string strDriverNr;

            // Blanking Manufacturer and PROGID means the next search no longer matches this
            // section, which ends the loop once all duplicates are cleared. The Drivers count is
            // not lowered, so the emptied sections stay numbered in place.
            while (SearchIniEntry())
            {
                strDriverNr = "Driver" + DRIVER_IDX;
                DrvIniFile.WriteString(strDriverNr, "Manufacturer", "");
                DrvIniFile.WriteString(strDriverNr, "Name", "");
                DrvIniFile.WriteString(strDriverNr, "ShortName", "");
                DrvIniFile.WriteString(strDriverNr, "ProductID", "");
                DrvIniFile.WriteString(strDriverNr, "Type", "");
                DrvIniFile.WriteString(strDriverNr, "PROGID", "");
                DrvIniFile.WriteString(strDriverNr, "DetectorID", "");
            }

            return (true);
        }

    }
}
