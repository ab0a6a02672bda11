using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Brinonex.Els.CommonClasses
{
	/// <summary>
	/// ELS Config data class.
	/// </summary>
	public class Config  
	{
		/// <summary>G_RM object</summary>
		private G_RM rm;

		/// <summary>Version number of the Config object.</summary>
		[System.Xml.Serialization.XmlAttribute("Version")]
		public uint m_uiVersion;
		
		/// <summary>Connection indicator - belongs to COM Port.</summary>
		[System.Xml.Serialization.XmlAttribute("Connected")]
		public bool m_bConnected;

		/// <summary>Com Port Entry object.</summary>
		[System.Xml.Serialization.XmlElement("Com Port")]
		public Entry ComPort;

		/// <summary>Model Number Entry object.</summary>
		[System.Xml.Serialization.XmlElement("ModelVersion")]
		public Entry ModelVersion;

		/// <summary>Serial Number Entry object.</summary>
		[System.Xml.Serialization.XmlElement("Serial Number")]
		public Entry SerialNumber;

		/// <summary>Firmware Revision Entry object.</summary>
		[System.Xml.Serialization.XmlElement("Firmware Revision")]
		public Entry FirmwareRevision;

		/// <summary>
		/// Class constructor.
		/// </summary>
		public Config ()
		{
			// Resource strings for the default text values come from this object. It is private,
			// so the serializer does not write it.
			rm = new G_RM();
			
			// Set the default Config object version number
			m_uiVersion = 3;

			// Ensure connected state default
			m_bConnected = false;

			// init the ModelVersion entry to show a standard ELSII
			ModelVersion.uiXMLEntryType	= 1 ;
			// The range 0 to 1 suggests the model variant is an index with two values, 0 being the
			// standard model chosen here.
			ModelVersion.dDefaultValue	= 0 ;
			ModelVersion.dLowerLimit	= 0 ;
			ModelVersion.dUpperLimit	= 1 ;
			ModelVersion.dValue			= 0 ;
            // Text comes from localized resources, so the default depends on the current UI
            // culture.
            ModelVersion.sValue = rm.res.GetString("res_ui_config__ModelVersion_sValue__Standard");
            ModelVersion.sUnit = Entry.EmptyString;
			ModelVersion.uiPrecision	= 0 ;
			// Only ModelVersion sets uiEntryEnabled; the other entries keep whatever default Entry
			// gives it.
			ModelVersion.uiEntryEnabled	= 0 ;
			

			// init the SerialNumber Entry to not set
			SerialNumber.uiXMLEntryType		= 1;
			// -1 for default, limits and value marks the number as unused; the text in sValue
			// carries the actual setting.
			SerialNumber.dDefaultValue		= -1;
			SerialNumber.dLowerLimit		= -1;
			SerialNumber.dUpperLimit		= -1;
			SerialNumber.dValue				= -1;
			SerialNumber.sValue				= rm.res.GetString("res_n_a");
			SerialNumber.sUnit				= Entry.EmptyString;
			SerialNumber.uiPrecision		= 0;
			
			// init the FirmwareRevision Entry to not set
			FirmwareRevision.uiXMLEntryType		= 1;
			FirmwareRevision.dDefaultValue		= -1;
			FirmwareRevision.dLowerLimit		= -1;
			FirmwareRevision.dUpperLimit		= -1;
			FirmwareRevision.dValue				= -1;
			FirmwareRevision.sValue				= rm.res.GetString("res_n_a");
			FirmwareRevision.sUnit				= Entry.EmptyString;
			FirmwareRevision.uiPrecision		= 0;

			// init the Com Port Entry to COM1
			ComPort.uiXMLEntryType		= 1;
			// The port is taken from the text value; the numeric fields stay at -1 like the other
			// text-only entries.
			ComPort.dDefaultValue		= -1;
			ComPort.dLowerLimit			= -1;
			ComPort.dUpperLimit			= -1;
			ComPort.dValue				= -1;
			ComPort.sValue				= rm.res.GetString("res_COM1");
			ComPort.sUnit				= Entry.EmptyString;
			ComPort.uiPrecision			= 0;
		}
	}
}
