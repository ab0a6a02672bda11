/*
 * Builds the default, serializable description of a method: a version number, a block of named
 * parameter entries and a table of timed setpoint rows. The Method constructor fills each
 * parameter entry with a default, a lower and an upper limit, a current value, res_ strings for
 * description, text value and unit, a display precision and report layout values, and sets up an
 * empty events table. MethodParams and TimeTable only declare fields with their XML names, and
 * their defaults come from the Method constructor. A TTSetpoint row gets its defaults only when
 * Init is called on it. XmlSerializer attributes map each field to the element or attribute name
 * used in stored method data.
 */
using System;
using Brinonex.Utils;
using System.Xml.Serialization;

namespace Brinonex.Els.CommonClasses
{
	/// <summary>
	/// Summary description for Method.
	/// </summary>
	public class Method
	{
		#region constructor
		/// <summary>
		/// Creates a method with every parameter at its default. XmlSerializer also runs this
		/// parameterless constructor before it reads a stored method, so members absent from the
		/// read data keep the values set here. Every entry below gets a dValue equal to its
		/// dDefaultValue, and every default lies inside its own closed range from dLowerLimit to
		/// dUpperLimit, for example NebuliserTemperature 30 within 25 to 90.
		/// </summary>
		public Method()
		{
			
			//--------------------
			
			m_uiVersion = 3;
			//
			// ******** MethodParams ********
			//
			m_MethodParams = new MethodParams();
			// These group fields, inherited from ReportGroup, describe the whole parameter block.
			// They are set here because the MethodParams constructor sets nothing.
			m_MethodParams.sGroupName = "res_Method_Parameters";
			m_MethodParams.uiEntryVisible = 1;
			m_MethodParams.uiEntryEnabled = 1;
			m_MethodParams.uiReportEntryVisible = 1;
			m_MethodParams.sHeaderLine = "";

			//------------------------------------------

			m_MethodParams.SilentMode.dDefaultValue = 0.0;
			// Entries with limits 0 to 1, uiReportEntryType 4 and a res_ string in sValue hold
			// two-state settings. dValue 0 goes with an Off string and 1 with an On string, as in
			// UseMasterStoptime and Autozero below. The constructor writes dValue and sValue
			// separately and derives neither from the other, so a changed default must change
			// both.
			m_MethodParams.SilentMode.dLowerLimit = 0.0;
			m_MethodParams.SilentMode.dUpperLimit = 1.0;
			m_MethodParams.SilentMode.dValue = 0.0;
			m_MethodParams.SilentMode.sValue = "res________Off";
			m_MethodParams.SilentMode.sDescription = "res_meth_Silent_Mode";
			m_MethodParams.SilentMode.sUnit = ReportEntry.EmptyString;
			m_MethodParams.SilentMode.uiPrecision = 0;
			m_MethodParams.SilentMode.uiXMLEntryType = 0;
			m_MethodParams.SilentMode.uiReportEntryType = 4;
			m_MethodParams.SilentMode.uiReportEntryVisible = 1;
			m_MethodParams.SilentMode.uiReportEntryMaxWidth = 10;
			m_MethodParams.SilentMode.sReportEntryCorWidth = "res_method__SilentMode_corwidth";
			//------------------------------------------

			m_MethodParams.ModelVersion.dDefaultValue = 0.0;
			// ModelVersion keeps the two-state limits, but its sValue is a Standard string rather
			// than On or Off. It is the only parameter here with uiReportEntryMaxWidth 0 and no
			// corwidth string.
			m_MethodParams.ModelVersion.dLowerLimit = 0.0;
			m_MethodParams.ModelVersion.dUpperLimit = 1.0;
			m_MethodParams.ModelVersion.dValue = 0.0;
			m_MethodParams.ModelVersion.sValue = "res_method__ModelVersion_sValue__Standard";
			m_MethodParams.ModelVersion.sDescription = "res_method__ModelVersion";
			m_MethodParams.ModelVersion.sUnit = ReportEntry.EmptyString;
			m_MethodParams.ModelVersion.uiPrecision = 0;
			m_MethodParams.ModelVersion.uiXMLEntryType = 0;
			m_MethodParams.ModelVersion.uiReportEntryType = 4;
			m_MethodParams.ModelVersion.uiReportEntryVisible = 1;
			m_MethodParams.ModelVersion.uiReportEntryMaxWidth = 0;
			m_MethodParams.ModelVersion.sReportEntryCorWidth = ReportEntry.EmptyString;
			//------------------------------------------
			m_MethodParams.UseMasterStoptime.dDefaultValue = 1.0;
			// UseMasterStoptime is one of the switches that default to 1 with the shared On
			// string.
			m_MethodParams.UseMasterStoptime.dLowerLimit = 0.0;
			m_MethodParams.UseMasterStoptime.dUpperLimit = 1.0;
			m_MethodParams.UseMasterStoptime.dValue = 1.0;
			m_MethodParams.UseMasterStoptime.sValue = "res________On";
			m_MethodParams.UseMasterStoptime.sDescription = "res_Stoptime_as_PumpOrInjector";
			m_MethodParams.UseMasterStoptime.sUnit = ReportEntry.EmptyString;
			m_MethodParams.UseMasterStoptime.uiPrecision = 0;
			m_MethodParams.UseMasterStoptime.uiXMLEntryType = 0;
			m_MethodParams.UseMasterStoptime.uiReportEntryType = 4;
			m_MethodParams.UseMasterStoptime.uiReportEntryVisible = 1;
			m_MethodParams.UseMasterStoptime.uiReportEntryMaxWidth = 10;
			m_MethodParams.UseMasterStoptime.sReportEntryCorWidth = "res_UseMasterStoptime_corwidth";

			//------------------------------------------
			m_MethodParams.Stoptime.dDefaultValue = 1.0;
			// Stoptime and Posttime are numeric entries with a blank sValue, the res_min unit,
			// uiPrecision 1 and a range of 0 to 99999. They are the only entries in the file
			// created with uiReportEntryVisible 0, while the switches before them,
			// UseMasterStoptime and UsePosttime, are visible.
			m_MethodParams.Stoptime.dLowerLimit = 0.0;
			m_MethodParams.Stoptime.dUpperLimit = 99999.0;
			m_MethodParams.Stoptime.dValue = 1.0;
			m_MethodParams.Stoptime.sValue = ReportEntry.EmptyString;
			m_MethodParams.Stoptime.sDescription = "res_Stoptime";
			m_MethodParams.Stoptime.sUnit = "res_min";
			m_MethodParams.Stoptime.uiPrecision = 1;
			m_MethodParams.Stoptime.uiXMLEntryType = 0;
			m_MethodParams.Stoptime.uiReportEntryType = 1;
			m_MethodParams.Stoptime.uiReportEntryVisible = 0;
			m_MethodParams.Stoptime.uiReportEntryMaxWidth = 10;
			m_MethodParams.Stoptime.sReportEntryCorWidth = "res_Stoptime_corwidth";
			
			//------------------------------------------
			m_MethodParams.UsePosttime.dDefaultValue = 0.0;
			// UsePosttime defaults off (0 with the Off string), while Posttime after it still gets
			// a default of 1.0. The stored time therefore has a value even while its switch is
			// off.
			m_MethodParams.UsePosttime.dLowerLimit = 0.0;
			m_MethodParams.UsePosttime.dUpperLimit = 1.0;
			m_MethodParams.UsePosttime.dValue = 0.0;
			m_MethodParams.UsePosttime.sValue = "res________Off";
			m_MethodParams.UsePosttime.sDescription = "res_Use_Posttime";
			m_MethodParams.UsePosttime.sUnit = ReportEntry.EmptyString;
			m_MethodParams.UsePosttime.uiPrecision = 0;
			m_MethodParams.UsePosttime.uiXMLEntryType = 0;
			m_MethodParams.UsePosttime.uiReportEntryType = 4;
			m_MethodParams.UsePosttime.uiReportEntryVisible = 1;
			m_MethodParams.UsePosttime.uiReportEntryMaxWidth = 10;
			m_MethodParams.UsePosttime.sReportEntryCorWidth = "res_UsePosttime_corwidth";
			//------------------------------------------
			m_MethodParams.Posttime.dDefaultValue = 1.0;
			m_MethodParams.Posttime.dLowerLimit = 0.0;
			m_MethodParams.Posttime.dUpperLimit = 99999.0;
			m_MethodParams.Posttime.dValue = 1.0;
			m_MethodParams.Posttime.sValue = ReportEntry.EmptyString;
			m_MethodParams.Posttime.sDescription = "res_Posttime";
			m_MethodParams.Posttime.sUnit = "res_min";
			m_MethodParams.Posttime.uiPrecision = 1;
			m_MethodParams.Posttime.uiXMLEntryType = 0;
			m_MethodParams.Posttime.uiReportEntryType = 1;
			m_MethodParams.Posttime.uiReportEntryVisible = 0;
			m_MethodParams.Posttime.uiReportEntryMaxWidth = 10;
			m_MethodParams.Posttime.sReportEntryCorWidth = "res_Posttime_corwidth";
			
			//------------------------------------------
			m_MethodParams.Autozero.dDefaultValue = 1.0;
			// Autozero defaults on. ETAutozero in TTSetpoint.Init uses the same 0 to 1 range and
			// the same On default for each row.
			m_MethodParams.Autozero.dLowerLimit = 0.0;
			m_MethodParams.Autozero.dUpperLimit = 1.0;
			m_MethodParams.Autozero.dValue = 1.0;
			m_MethodParams.Autozero.sValue = "res________On";
			m_MethodParams.Autozero.sDescription = "res_Autozero_before_run";
			m_MethodParams.Autozero.sUnit = ReportEntry.EmptyString;
			m_MethodParams.Autozero.uiPrecision = 0;
			m_MethodParams.Autozero.uiXMLEntryType = 0;
			m_MethodParams.Autozero.uiReportEntryType = 4;
			m_MethodParams.Autozero.uiReportEntryVisible = 1;
			m_MethodParams.Autozero.uiReportEntryMaxWidth = 10;
			m_MethodParams.Autozero.sReportEntryCorWidth = "res_Autozero_corwidth";
			//------------------------------------------
			m_MethodParams.StandbyAfterSequence.dDefaultValue = 0.0;
			m_MethodParams.StandbyAfterSequence.dLowerLimit = 0.0;
			m_MethodParams.StandbyAfterSequence.dUpperLimit = 1.0;
			m_MethodParams.StandbyAfterSequence.dValue = 0.0;
			m_MethodParams.StandbyAfterSequence.sValue = "res________Off";
			m_MethodParams.StandbyAfterSequence.sDescription = "res_method__Standby";
			m_MethodParams.StandbyAfterSequence.sUnit = ReportEntry.EmptyString;
			m_MethodParams.StandbyAfterSequence.uiPrecision = 0;
			m_MethodParams.StandbyAfterSequence.uiXMLEntryType = 0;
			m_MethodParams.StandbyAfterSequence.uiReportEntryType = 4;
			m_MethodParams.StandbyAfterSequence.uiReportEntryVisible = 1;
			m_MethodParams.StandbyAfterSequence.uiReportEntryMaxWidth = 10;
			m_MethodParams.StandbyAfterSequence.sReportEntryCorWidth = "res_method__Standby_corwidth";
			//-------------------------------------------

			
			m_MethodParams.UseNebuliserTemperature.dDefaultValue = 1.0;
			// UseNebuliserTemperature and UseEvaporatorTemperature are the only entries in the
			// file created with uiXMLEntryType 1; all others use 0. Their On strings are specific
			// to each entry rather than the shared res________On string.
			m_MethodParams.UseNebuliserTemperature.dLowerLimit = 0.0;
			m_MethodParams.UseNebuliserTemperature.dUpperLimit = 1.0;
			m_MethodParams.UseNebuliserTemperature.dValue = 1.0;
			m_MethodParams.UseNebuliserTemperature.sValue = "res_method__UseNebuliserTemperature_sValue__On";
			m_MethodParams.UseNebuliserTemperature.sDescription = "res_method__UseNebuliserTemperature";
			m_MethodParams.UseNebuliserTemperature.sUnit = ReportEntry.EmptyString;
			m_MethodParams.UseNebuliserTemperature.uiPrecision = 0;
			m_MethodParams.UseNebuliserTemperature.uiXMLEntryType = 1;
			m_MethodParams.UseNebuliserTemperature.uiReportEntryType = 4;
			m_MethodParams.UseNebuliserTemperature.uiReportEntryVisible = 1;
			m_MethodParams.UseNebuliserTemperature.uiReportEntryMaxWidth = 10;
			m_MethodParams.UseNebuliserTemperature.sReportEntryCorWidth = "res_method__UseNebuliserTemperature_corwidth";
			
			// NebuliserTemperature is a plain number from 25 to 90 with precision 0 and a default
			// of 30. The default sits 5 above the lower limit. Raising dLowerLimit above 30
			// without also changing dValue and dDefaultValue would leave both outside their own
			// range.
			m_MethodParams.NebuliserTemperature.dDefaultValue = 30.0;
			m_MethodParams.NebuliserTemperature.dLowerLimit = 25.0;
			m_MethodParams.NebuliserTemperature.dUpperLimit = 90.0;
			m_MethodParams.NebuliserTemperature.dValue = 30.0;
			m_MethodParams.NebuliserTemperature.sValue = ReportEntry.EmptyString;
			m_MethodParams.NebuliserTemperature.sDescription = "res_method__NebuliserTemperature";
			m_MethodParams.NebuliserTemperature.sUnit = "res_method__DegreesCelcius";
			m_MethodParams.NebuliserTemperature.uiPrecision = 0;
			m_MethodParams.NebuliserTemperature.uiXMLEntryType = 0;
			m_MethodParams.NebuliserTemperature.uiReportEntryType = 1;
			m_MethodParams.NebuliserTemperature.uiReportEntryVisible = 1;
			m_MethodParams.NebuliserTemperature.uiReportEntryMaxWidth = 10;
			m_MethodParams.NebuliserTemperature.sReportEntryCorWidth = "res_method__NebuliserTemperature_corwidth";
			
			m_MethodParams.UseEvaporatorTemperature.dDefaultValue = 1.0;
			m_MethodParams.UseEvaporatorTemperature.dLowerLimit = 0.0;
			m_MethodParams.UseEvaporatorTemperature.dUpperLimit = 1.0;
			m_MethodParams.UseEvaporatorTemperature.dValue = 1.0;
			m_MethodParams.UseEvaporatorTemperature.sValue = "res_method__UseEvaporatorTemperature_sValue__On";
			m_MethodParams.UseEvaporatorTemperature.sDescription = "res_method__UseEvaporatorTemperature";
			m_MethodParams.UseEvaporatorTemperature.sUnit = ReportEntry.EmptyString;
			m_MethodParams.UseEvaporatorTemperature.uiPrecision = 0;
			m_MethodParams.UseEvaporatorTemperature.uiXMLEntryType = 1;
			m_MethodParams.UseEvaporatorTemperature.uiReportEntryType = 4;
			m_MethodParams.UseEvaporatorTemperature.uiReportEntryVisible = 1;
			m_MethodParams.UseEvaporatorTemperature.uiReportEntryMaxWidth = 10;
			m_MethodParams.UseEvaporatorTemperature.sReportEntryCorWidth = "res_method__UseEvaporatorTemperature_corwidth";
			

			//------------------------------------------
			m_MethodParams.EvaporatorTemperature.dDefaultValue = 30.0;
			// EvaporatorTemperature shares the 30 default and the 25 lower limit with
			// NebuliserTemperature, but it allows up to 120 rather than 90.
			m_MethodParams.EvaporatorTemperature.dLowerLimit = 25.0;
			m_MethodParams.EvaporatorTemperature.dUpperLimit = 120.0;
			m_MethodParams.EvaporatorTemperature.dValue = 30.0;
			m_MethodParams.EvaporatorTemperature.sValue = ReportEntry.EmptyString;
			m_MethodParams.EvaporatorTemperature.sDescription = "res_method__EvaporatorTemperature";
			m_MethodParams.EvaporatorTemperature.sUnit = "res_method__DegreesCelcius";
			m_MethodParams.EvaporatorTemperature.uiPrecision = 0;
			m_MethodParams.EvaporatorTemperature.uiXMLEntryType = 0;
			m_MethodParams.EvaporatorTemperature.uiReportEntryType = 1;
			m_MethodParams.EvaporatorTemperature.uiReportEntryVisible = 1;
			m_MethodParams.EvaporatorTemperature.uiReportEntryMaxWidth = 10;
			m_MethodParams.EvaporatorTemperature.sReportEntryCorWidth = "res_method__EvaporatorTemperature_corwidth";
			//------------------------------------------
			m_MethodParams.EvaporatorGas.dDefaultValue = 1.6;
			// EvaporatorGas is the only MethodParams entry with uiPrecision 2, matching its
			// fractional limits 0.9 and 3.25 and its default 1.6. ETEvaporatorGas in
			// TTSetpoint.Init repeats the same range and default.
			m_MethodParams.EvaporatorGas.dLowerLimit = 0.9;
			m_MethodParams.EvaporatorGas.dUpperLimit = 3.25;
			m_MethodParams.EvaporatorGas.dValue = 1.6;
			m_MethodParams.EvaporatorGas.sValue = ReportEntry.EmptyString;
			m_MethodParams.EvaporatorGas.sDescription = "res_method__EvaporatorGas";
			m_MethodParams.EvaporatorGas.sUnit = "res_method__SLM";
			m_MethodParams.EvaporatorGas.uiPrecision = 2;
			m_MethodParams.EvaporatorGas.uiXMLEntryType = 0;
			m_MethodParams.EvaporatorGas.uiReportEntryType = 1;
			m_MethodParams.EvaporatorGas.uiReportEntryVisible = 1;
			m_MethodParams.EvaporatorGas.uiReportEntryMaxWidth = 10;
			m_MethodParams.EvaporatorGas.sReportEntryCorWidth = "res_method__EvaporatorGas_corwidth";

			
			//------------------------------------------
			
			m_MethodParams.LEDIntensity.dDefaultValue = 100.0;
			// LEDIntensity defaults to its upper limit, 100 on a 0 to 100 range in the percent
			// unit. The default is therefore the largest value the range allows.
			m_MethodParams.LEDIntensity.dLowerLimit = 0.0;
			m_MethodParams.LEDIntensity.dUpperLimit = 100.0;
			m_MethodParams.LEDIntensity.dValue = 100.0;
			m_MethodParams.LEDIntensity.sValue = ReportEntry.EmptyString;
			m_MethodParams.LEDIntensity.sDescription = "res_method__LEDIntensity";
			m_MethodParams.LEDIntensity.sUnit = "res_method__Percent";
			m_MethodParams.LEDIntensity.uiPrecision = 0;
			m_MethodParams.LEDIntensity.uiXMLEntryType = 0;
			m_MethodParams.LEDIntensity.uiReportEntryType = 1;
			m_MethodParams.LEDIntensity.uiReportEntryVisible = 1;
			m_MethodParams.LEDIntensity.uiReportEntryMaxWidth = 10;
			m_MethodParams.LEDIntensity.sReportEntryCorWidth = "res_method__LEDIntensity_corwidth";
//---------------

			m_MethodParams.Smoothing.dDefaultValue = 3.0;
			// Smoothing ranges from 0.1 to 5 in the seconds unit, with one decimal of precision to
			// match the resolution of its limits, and defaults to 3.
			m_MethodParams.Smoothing.dLowerLimit = 0.1;
			m_MethodParams.Smoothing.dUpperLimit = 5.0;
			m_MethodParams.Smoothing.dValue = 3.0;
			m_MethodParams.Smoothing.sValue = ReportEntry.EmptyString;
			m_MethodParams.Smoothing.sDescription = "res_method__Smoothing";
			m_MethodParams.Smoothing.sUnit = "res_method__Seconds";
			m_MethodParams.Smoothing.uiPrecision = 1;
			m_MethodParams.Smoothing.uiXMLEntryType = 0;
			m_MethodParams.Smoothing.uiReportEntryType = 1;
			m_MethodParams.Smoothing.uiReportEntryVisible = 1;
			m_MethodParams.Smoothing.uiReportEntryMaxWidth = 10;
			m_MethodParams.Smoothing.sReportEntryCorWidth = "res_method__Smoothing_corwidth";

			//------------------------------------------
			m_MethodParams.Gain.dDefaultValue = 1.0;
			// Gain's default of 1 equals its lower limit, so no value in its 1 to 10 range lies
			// below the default. Gain uses uiReportEntryType 2, while the other numeric entries of
			// MethodParams use 1.
			m_MethodParams.Gain.dLowerLimit = 1.0;
			m_MethodParams.Gain.dUpperLimit = 10.0;
			m_MethodParams.Gain.dValue = 1.0;
			m_MethodParams.Gain.sValue = ReportEntry.EmptyString;
			m_MethodParams.Gain.sDescription = "res_method__Gain";
			m_MethodParams.Gain.sUnit = ReportEntry.EmptyString;
			m_MethodParams.Gain.uiPrecision = 1;
			m_MethodParams.Gain.uiXMLEntryType = 0;
			m_MethodParams.Gain.uiReportEntryType = 2;
			m_MethodParams.Gain.uiReportEntryVisible = 1;
			m_MethodParams.Gain.uiReportEntryMaxWidth = 10;
			m_MethodParams.Gain.sReportEntryCorWidth = "res_method__Gain_corwidth";
			//------------------------------------------
			m_MethodParams.StoreNebuliserTemperature.dDefaultValue = 0.0;
			// The six Store entries, this one and the five that follow, are two-state switches
			// that default off with identical limits and layout. They differ only in their
			// description and corwidth strings.
			m_MethodParams.StoreNebuliserTemperature.dLowerLimit = 0.0;
			m_MethodParams.StoreNebuliserTemperature.dUpperLimit = 1.0;
			m_MethodParams.StoreNebuliserTemperature.dValue = 0.0;
			m_MethodParams.StoreNebuliserTemperature.sValue = "res________Off";
			m_MethodParams.StoreNebuliserTemperature.sDescription = "res_method__StoreNebuliserTemperature";
			m_MethodParams.StoreNebuliserTemperature.sUnit = ReportEntry.EmptyString;
			m_MethodParams.StoreNebuliserTemperature.uiPrecision = 0;
			m_MethodParams.StoreNebuliserTemperature.uiXMLEntryType = 0;
			m_MethodParams.StoreNebuliserTemperature.uiReportEntryType = 4;
			m_MethodParams.StoreNebuliserTemperature.uiReportEntryVisible = 1;
			m_MethodParams.StoreNebuliserTemperature.uiReportEntryMaxWidth = 10;
			m_MethodParams.StoreNebuliserTemperature.sReportEntryCorWidth = "res_method__StoreNebuliserTemperature_corwidth";
			//------------------------------------------
			m_MethodParams.StoreEvaporatorTemperature.dDefaultValue = 0.0;
			m_MethodParams.StoreEvaporatorTemperature.dLowerLimit = 0.0;
			m_MethodParams.StoreEvaporatorTemperature.dUpperLimit = 1.0;
			m_MethodParams.StoreEvaporatorTemperature.dValue = 0.0;
			m_MethodParams.StoreEvaporatorTemperature.sValue = "res________Off";
			m_MethodParams.StoreEvaporatorTemperature.sDescription = "res_method__StoreEvaporatorTemperature";
			m_MethodParams.StoreEvaporatorTemperature.sUnit = ReportEntry.EmptyString;
			m_MethodParams.StoreEvaporatorTemperature.uiPrecision = 0;
			m_MethodParams.StoreEvaporatorTemperature.uiXMLEntryType = 0;
			m_MethodParams.StoreEvaporatorTemperature.uiReportEntryType = 4;
			m_MethodParams.StoreEvaporatorTemperature.uiReportEntryVisible = 1;
			m_MethodParams.StoreEvaporatorTemperature.uiReportEntryMaxWidth = 10;
			m_MethodParams.StoreEvaporatorTemperature.sReportEntryCorWidth = "res_method__StoreEvaporatorTemperature_corwidth";
			//------------------------------------------
			m_MethodParams.StoreEvaporatorGas.dDefaultValue = 0.0;
			m_MethodParams.StoreEvaporatorGas.dLowerLimit = 0.0;
			m_MethodParams.StoreEvaporatorGas.dUpperLimit = 1.0;
			m_MethodParams.StoreEvaporatorGas.dValue = 0.0;
			m_MethodParams.StoreEvaporatorGas.sValue = "res________Off";
			m_MethodParams.StoreEvaporatorGas.sDescription = "res_method__StoreEvaporatorGas";
			m_MethodParams.StoreEvaporatorGas.sUnit = ReportEntry.EmptyString;
			m_MethodParams.StoreEvaporatorGas.uiPrecision = 0;
			m_MethodParams.StoreEvaporatorGas.uiXMLEntryType = 0;
			m_MethodParams.StoreEvaporatorGas.uiReportEntryType = 4;
			m_MethodParams.StoreEvaporatorGas.uiReportEntryVisible = 1;
			m_MethodParams.StoreEvaporatorGas.uiReportEntryMaxWidth = 10;
			m_MethodParams.StoreEvaporatorGas.sReportEntryCorWidth = "res_method__StoreEvaporatorGas_corwidth";
			//------------------------------------------
			m_MethodParams.StoreLEDIntensity.dDefaultValue = 0.0;
			m_MethodParams.StoreLEDIntensity.dLowerLimit = 0.0;
			m_MethodParams.StoreLEDIntensity.dUpperLimit = 1.0;
			m_MethodParams.StoreLEDIntensity.dValue = 0.0;
			m_MethodParams.StoreLEDIntensity.sValue = "res________Off";
			m_MethodParams.StoreLEDIntensity.sDescription = "res_method__StoreLEDIntensity";
			m_MethodParams.StoreLEDIntensity.sUnit = ReportEntry.EmptyString;
			m_MethodParams.StoreLEDIntensity.uiPrecision = 0;
			m_MethodParams.StoreLEDIntensity.uiXMLEntryType = 0;
			m_MethodParams.StoreLEDIntensity.uiReportEntryType = 4;
			m_MethodParams.StoreLEDIntensity.uiReportEntryVisible = 1;
			m_MethodParams.StoreLEDIntensity.uiReportEntryMaxWidth = 10;
			m_MethodParams.StoreLEDIntensity.sReportEntryCorWidth = "res_method__StoreLEDIntensity_corwidth";
			//------------------------------------------
			m_MethodParams.StoreSmoothing.dDefaultValue = 0.0;
			m_MethodParams.StoreSmoothing.dLowerLimit = 0.0;
			m_MethodParams.StoreSmoothing.dUpperLimit = 1.0;
			m_MethodParams.StoreSmoothing.dValue = 0.0;
			m_MethodParams.StoreSmoothing.sValue = "res________Off";
			m_MethodParams.StoreSmoothing.sDescription = "res_method__StoreSmoothing";
			m_MethodParams.StoreSmoothing.sUnit = ReportEntry.EmptyString;
			m_MethodParams.StoreSmoothing.uiPrecision = 0;
			m_MethodParams.StoreSmoothing.uiXMLEntryType = 0;
			m_MethodParams.StoreSmoothing.uiReportEntryType = 4;
			m_MethodParams.StoreSmoothing.uiReportEntryVisible = 1;
			m_MethodParams.StoreSmoothing.uiReportEntryMaxWidth = 10;
			m_MethodParams.StoreSmoothing.sReportEntryCorWidth = "res_method__StoreSmoothing_corwidth";
			//------------------------------------------
			m_MethodParams.StoreGain.dDefaultValue = 0.0;
			m_MethodParams.StoreGain.dLowerLimit = 0.0;
			m_MethodParams.StoreGain.dUpperLimit = 1.0;
			m_MethodParams.StoreGain.dValue = 0.0;
			m_MethodParams.StoreGain.sValue = "res________Off";
			m_MethodParams.StoreGain.sDescription = "res_method__StoreGain";
			m_MethodParams.StoreGain.sUnit = ReportEntry.EmptyString;
			m_MethodParams.StoreGain.uiPrecision = 0;
			m_MethodParams.StoreGain.uiXMLEntryType = 0;
			m_MethodParams.StoreGain.uiReportEntryType = 4;
			m_MethodParams.StoreGain.uiReportEntryVisible = 1;
			m_MethodParams.StoreGain.uiReportEntryMaxWidth = 10;
			m_MethodParams.StoreGain.sReportEntryCorWidth = "res_method__StoreGain_corwidth";
			//
			// ******** TIMETABLE ********
			//
			m_TimeTable.EventsTableGroup = new ReportGroup();
			// m_TimeTable is a struct field, so it already exists with default members. The
			// constructor only has to give it a ReportGroup for the table and an array.
			m_TimeTable.EventsTableGroup.sGroupName = "res_Events_Table";
			m_TimeTable.EventsTableGroup.uiEntryVisible = 1;
			m_TimeTable.EventsTableGroup.uiEntryEnabled = 1;
			m_TimeTable.EventsTableGroup.uiReportEntryVisible = 1;
			m_TimeTable.EventsTableGroup.sHeaderLine = "";
			// The events table starts as an empty array rather than null, so code looping over
			// EventsTable sees zero rows. Rows added later are default TTSetpoint values and need
			// Init before their entries hold the defaults.
			m_TimeTable.EventsTable = new TTSetpoint[]{};
			//
			//
			//--------------          
      
		}
		#endregion
		#region structs and members
		//
		// ********** MethodParams (init in constructor)  **********************
		//
		public class MethodParams:ReportGroup
		{
			/// <summary>
			/// XmlSerializer reads and writes each field under the string in its attribute, not
			/// under the field name. Renaming a field leaves stored data unaffected, but changing
			/// an attribute string stops data written with the old string from being read into that
			/// field.
			/// </summary>
			[XmlElement("SilentMode")]
			public ReportEntry SilentMode;
			[XmlElement("Model Version")]
			public ReportEntry ModelVersion;
		
			[XmlElement("UseMasterStoptime")]
			public ReportEntry UseMasterStoptime;
			[XmlElement("Stop Time")]
			public ReportEntry Stoptime;
			[XmlElement("UsePostTime")]
			public ReportEntry UsePosttime;
			[XmlElement("Post Time")]
			public ReportEntry Posttime;
			[XmlElement("Autozero")]
			public ReportEntry Autozero;
			[XmlElement("Standby After Sequence")]
			public ReportEntry StandbyAfterSequence;
			[XmlElement("Use Nebuliser Temperature")]
			public ReportEntry UseNebuliserTemperature;
			[XmlElement("Nebuliser Temperature")]
			public ReportEntry NebuliserTemperature;
			[XmlElement("Use Evaporator Temperature")]
			public ReportEntry UseEvaporatorTemperature;
			[XmlElement("Evaporator Temperature")]
			public ReportEntry EvaporatorTemperature;
			[XmlElement("Evaporator Gas")]
			public ReportEntry EvaporatorGas;
			
			[XmlElement("LED Intensity")]
			public ReportEntry LEDIntensity;
			[XmlElement("Smoothing")]
			public ReportEntry Smoothing;
			[XmlElement("Gain")]
			public ReportEntry Gain;

			[XmlElement("Store Nebuliser Temperature")]
			public ReportEntry StoreNebuliserTemperature;
			[XmlElement("Store Evaporator Temperature")]
			public ReportEntry StoreEvaporatorTemperature;
            [XmlElement("Store Evaporator Gas")]
            public ReportEntry StoreEvaporatorGas;
			[XmlElement("Sore LED Intensity")]
			public ReportEntry StoreLEDIntensity;
			[XmlElement("Store Smoothing")]
			public ReportEntry StoreSmoothing;
			[XmlElement("Store Gain")]
			public ReportEntry StoreGain;
			/// <summary>
			/// Sets nothing. When XmlSerializer creates a MethodParams while reading a stored
			/// method, any entry missing from the data stays at ReportEntry's default values, not
			/// at the defaults from the Method constructor.
			/// </summary>
			public MethodParams()
			{
			}
		}
    #region TTSetpoint
    /// <summary>
    /// One row of the events table: a time entry plus six settings. As a struct it is copied on
    /// assignment, so Init must be called on the array element itself, as in EventsTable[i].Init().
    /// Calling Init on a copy taken with foreach or held in a local variable changes only that
    /// copy.
    /// </summary>
    public struct TTSetpoint
    {

        /// <summary>
        /// Private, so XmlSerializer neither writes nor reads it. A row read back from stored data
        /// has its default value here until Init runs.
        /// </summary>
        G_RM rm;

      [XmlElement("ETTime")]
      public ReportEntry ETTime;
      [XmlElement("ETEvaporatorTemperature")]
      public ReportEntry ETEvaporatorTemperature;
      [XmlElement("ETEvaporatorGas")]
      public ReportEntry ETEvaporatorGas;
      [XmlElement("ETLEDIntensity")]
      public ReportEntry ETLEDIntensity;
      [XmlElement("ETGain")]
      public ReportEntry ETGain;
      [XmlElement("ETSmoothing")]
      public ReportEntry ETSmoothing;
      [XmlElement("ETAutozero")]
      public ReportEntry ETAutozero;

      /// <summary>
      /// Resets all seven entries of the row to their defaults and gives rm a new instance. It
      /// overwrites every field it touches, so calling it on a row that was read from stored data
      /// or edited discards those values. Within a row, dValue again equals dDefaultValue for every
      /// entry.
      /// </summary>
      public void Init()
      {

          rm = new G_RM();

          //------------------------------------------
          ETTime.dDefaultValue = 0.0;
          // ETTime runs from 0 to 99999 with two decimal places and a maximum width of 14. Only
          // ETEvaporatorTemperature, at 16, is wider.
          ETTime.dLowerLimit = 0.0;
          ETTime.dUpperLimit = 99999.0;
          ETTime.dValue = 0.0;
          ETTime.sValue = ReportEntry.EmptyString;
          ETTime.sDescription = "res_method__ET__Time";

          ETTime.sUnit = "res_min";
          ETTime.uiPrecision = 2;
          ETTime.uiXMLEntryType = 0;
          ETTime.uiReportEntryType = 1;
          ETTime.uiReportEntryVisible = 1;
          ETTime.uiReportEntryMaxWidth = 14;
          ETTime.sReportEntryCorWidth = "res_method__ET__Time_corwidth";
          //------------------------------------------
          ETEvaporatorTemperature.dDefaultValue = 30.0;
          // The row-level evaporator temperature allows 10 to 120 with one decimal, a wider and
          // finer range than the method-level EvaporatorTemperature (25 to 120, precision 0). A
          // row value such as 15.5 is within these limits but outside the method-level ones.
          ETEvaporatorTemperature.dLowerLimit = 10.0;
          ETEvaporatorTemperature.dUpperLimit = 120.0;
          ETEvaporatorTemperature.dValue = 30.0;
          ETEvaporatorTemperature.sValue = ReportEntry.EmptyString;
          ETEvaporatorTemperature.sDescription = "res_method__ET__EvaporatorTemperature";
          ETEvaporatorTemperature.sUnit = "res_method__DegreesCelcius";
          ETEvaporatorTemperature.uiPrecision = 1;
          ETEvaporatorTemperature.uiXMLEntryType = 0;
          ETEvaporatorTemperature.uiReportEntryType = 1;
          ETEvaporatorTemperature.uiReportEntryVisible = 1;
          ETEvaporatorTemperature.uiReportEntryMaxWidth = 16;
          ETEvaporatorTemperature.sReportEntryCorWidth = "res_method__ET__EvaporatorTemperature_corwidth";
          //------------------------------------------
          ETEvaporatorGas.dDefaultValue = 1.6;
          ETEvaporatorGas.dLowerLimit = 0.9;
          ETEvaporatorGas.dUpperLimit = 3.25;
          ETEvaporatorGas.dValue = 1.6;
          ETEvaporatorGas.sValue = ReportEntry.EmptyString;
          ETEvaporatorGas.sDescription = "res_method__ET__EvaporatorGas";
          ETEvaporatorGas.sUnit = "res_method__SLM";
          ETEvaporatorGas.uiPrecision = 2;
          ETEvaporatorGas.uiXMLEntryType = 0;
          // ETEvaporatorGas uses report type 2 and width 8, whereas the method-level EvaporatorGas
          // uses type 1 and width 10. The two are laid out differently even though their values
          // and limits match.
          ETEvaporatorGas.uiReportEntryType = 2;
          ETEvaporatorGas.uiReportEntryVisible = 1;
          ETEvaporatorGas.uiReportEntryMaxWidth = 8;
          ETEvaporatorGas.sReportEntryCorWidth = "res_method__ET__EvaporatorGas_corwidth";
          //------------------------------------------
          ETLEDIntensity.dDefaultValue = 100.0;
          ETLEDIntensity.dLowerLimit = 0.0;
          ETLEDIntensity.dUpperLimit = 100.0;
          ETLEDIntensity.dValue = 100.0;
          ETLEDIntensity.sValue = ReportEntry.EmptyString;
          ETLEDIntensity.sDescription = "res_method__ET__LEDIntensity";
          ETLEDIntensity.sUnit = "res_method__Percent";
          ETLEDIntensity.uiPrecision = 0;
          ETLEDIntensity.uiXMLEntryType = 0;
          ETLEDIntensity.uiReportEntryType = 1;
          ETLEDIntensity.uiReportEntryVisible = 1;
          ETLEDIntensity.uiReportEntryMaxWidth = 10;
          ETLEDIntensity.sReportEntryCorWidth = "res_method__ET__LEDIntensity_corwidth";
          //------------------------------------------
          ETGain.dDefaultValue = 1.0;
          ETGain.dLowerLimit = 1.0;
          ETGain.dUpperLimit = 10.0;
          ETGain.dValue = 1.0;
          ETGain.sValue = ReportEntry.EmptyString;
          ETGain.sDescription = "res_method__ET__Gain";
          ETGain.sUnit = ReportEntry.EmptyString;
          ETGain.uiPrecision = 1;
          ETGain.uiXMLEntryType = 0;
          // ETGain uses report type 1, while the method-level Gain uses 2. The 1 to 10 limits and
          // the default of 1 are the same.
          ETGain.uiReportEntryType = 1;
          ETGain.uiReportEntryVisible = 1;
          ETGain.uiReportEntryMaxWidth = 10;
          ETGain.sReportEntryCorWidth = "res_method__ET__Gain_corwidth";
          //------------------------------------------
          ETSmoothing.dDefaultValue = 3.0;
          ETSmoothing.dLowerLimit = 0.1;
          ETSmoothing.dUpperLimit = 5.0;
          ETSmoothing.dValue = 3.0;
          ETSmoothing.sValue = ReportEntry.EmptyString;
          ETSmoothing.sDescription = "res_method__ET__Smoothing";
          ETSmoothing.sUnit = "res_method__Seconds";
          ETSmoothing.uiPrecision = 1;
          ETSmoothing.uiXMLEntryType = 0;
          ETSmoothing.uiReportEntryType = 1;
          ETSmoothing.uiReportEntryVisible = 1;
          ETSmoothing.uiReportEntryMaxWidth = 10;
          ETSmoothing.sReportEntryCorWidth = "res_method__ET__Smoothing_corwidth";

          //------------------------------------------
          ETAutozero.dDefaultValue = 1.0;
          ETAutozero.dLowerLimit = 0.0;
          ETAutozero.dUpperLimit = 1.0;
          ETAutozero.dValue = 1.0;
          ETAutozero.sValue = "res________On";
          ETAutozero.sDescription = "res_method__ET__Autozero";
          ETAutozero.sUnit = ReportEntry.EmptyString;
          // ETAutozero is a two-state entry like Autozero, but it is created with uiPrecision 1
          // instead of 0.
          ETAutozero.uiPrecision = 1;
          ETAutozero.uiXMLEntryType = 0;
          ETAutozero.uiReportEntryType = 4;
          ETAutozero.uiReportEntryVisible = 1;
          ETAutozero.uiReportEntryMaxWidth = 10;
          ETAutozero.sReportEntryCorWidth = "res_method__ET__Autozero_corwidth";
      }//init
    }//TTSetpoint
    #endregion TTSetpoint
		//
		// ******************  TimeTable (init in constructor) *************
		//
		public struct TimeTable
		{
			/// <summary>
			/// Describes the events table and is serialized as its own element beside the array.
			/// </summary>
			[XmlElement("EventsTableGroup")]
			public ReportGroup EventsTableGroup;
			/// <summary>
			/// Written as an element with the XmlArray name, holding one Row element per TTSetpoint
			/// in array order. Reading it back yields an array with one entry per Row.
			/// </summary>
			[XmlArray("Events Table")]
			[XmlArrayItem("Row")]
			public TTSetpoint[] EventsTable;
		}
    #endregion
		#region public members
		/// <summary>
		/// Written as an attribute of the method's element rather than as a child element. The
		/// constructor sets 3, and a stored method that carries the attribute overwrites it on
		/// reading.
		/// </summary>
		[XmlAttribute("Version")]
		public UInt32 m_uiVersion;
		/// <summary>
		/// The parameter block. Its defaults are filled only by the Method constructor, never by
		/// MethodParams itself.
		/// </summary>
		[XmlElement("Method Parameters")]
		public MethodParams m_MethodParams;
		 /// <summary>
		 /// TimeTable is a struct, so reading this field gives a copy. Assigning EventsTable on
		 /// such a copy does not change m_TimeTable, although the copy shares the same array, so
		 /// element changes through it do show here.
		 /// </summary>
		 [XmlElement("TimeTable")]
		public TimeTable m_TimeTable;
		#endregion public members
		/// <summary>
		/// Private and without an XML attribute, so XmlSerializer skips it. Its initializer runs
		/// each time a Method is constructed, before the constructor body.
		/// </summary>
		private G_RM rm = new G_RM();
	}
}
