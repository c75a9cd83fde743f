using System;
using System.Xml.Serialization;

namespace BELTARIA.Agent.Common.Utilities.Threshold
{
	/// <summary>
	/// The threshold params for triggering 
	/// </summary>
	public interface IThresholdCapture
	{
		/// <summary>
		/// value of limitation. It will be stored into database if it has been changes.
		/// </summary>
		ThresholdValue TargetThreshold{get;}

		/// <summary>
		/// gather value as soure for calculating
		/// </summary>
		long Source{get;}
	}

	/// <summary>
	/// Compare the value calculated with specific algrithmic and save the result to TargetThrshod.
	/// </summary>
	public interface IThresholdAlgorithm
	{
		/// <summary>
		/// Calculate the value
		/// </summary>
		long Calculate(IThresholdCapture captureValue);
	}


	/// <summary>
	/// Listener to call back when threshold is trigered.
	/// </summary>
	public interface IThresholdListener
	{
		/// <summary>
		/// Call back for action expected.
		/// </summary>
		void Action(long source);
	}
}
