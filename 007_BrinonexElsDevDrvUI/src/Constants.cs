namespace Brinonex.Els.DevDrvUI {
  
	public abstract class Constants {
		#region Constants

  

		// Conversion factors for use with getting/setting values in user-friendly format
		public const int TemperatureConversionFactor = 10;
		/// <summary>
		/// Values are kept scaled by these factors, for example a flow of 1.5 is stored as 1500.
		/// </summary>
		public const int FlowConversionFactor = 1000;
		public const int VoltageConversionFactor = 1000;

		// Max number of events/transitions allowed 
		public const int MaxSupportedGainEvents = 12;   // Max number of gain events allowed
		public const int MaxSupportedExternalControlEvents = 12;    // Max number of external signal events allowed
		/// <summary>
		/// Gain and external control events share one limit of 12 plus 12, so 24 in all.
		/// </summary>
		public const int MaxSupportedEvents = MaxSupportedGainEvents + MaxSupportedExternalControlEvents;

		// Unit conversion factors for manual changes outside configuration
		public const double PressureConversionFactorPSI = 10;
		/// <summary>
		/// Pressure factors are doubles, so BAR conversions carry fractional results.
		/// </summary>
		public const double PressureConversionFactorBAR = 140.50377;

		/// <summary>
		/// Temperature limits are whole numbers, while flow limits allow decimals within 0 to 4.
		/// </summary>
		public const int MinTemperatureSetPoint = 25;
		public const int MaxTemperatureSetPoint = 120;
		public const decimal MinFlowSetPoint = 0m;
		public const decimal MaxFlowSetPoint = 4m;
		public const decimal DefFlowSetPoint = 1.5m;

		#endregion
	}
}
