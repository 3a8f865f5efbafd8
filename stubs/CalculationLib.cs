// Stand-in for CalculationLib, the maker's calculation library: only the members
// MethodicDescriptionLib uses. The filter and auto-fill functions themselves are handed in by the
// caller through IFilterFunction and IMatrixAutoFill.
using System.Collections.Generic;

namespace CalculationLib
{
	/// <summary>
	/// The measured values of a run: one MeasureContext a sample, and the measurements of each
	/// reagent by reagent designation.
	/// </summary>
	public class RunContext
	{
		public List<MeasureContext> Samples { get; } = new List<MeasureContext>();
		public Dictionary<string, List<MeasureContext>> ReagentValues { get; } = new Dictionary<string, List<MeasureContext>>();
	}

	/// <summary>
	/// One measured sample: Points[mix designation].Channels[channel name].Values[value designation].
	/// </summary>
	public class MeasureContext
	{
		public string Biomaterial { get; set; }
		public Dictionary<string, PointValues> Points { get; } = new Dictionary<string, PointValues>();
	}

	public class PointValues
	{
		public Dictionary<string, ChannelValues> Channels { get; } = new Dictionary<string, ChannelValues>();
	}

	public class ChannelValues
	{
		public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();
	}

	/// <summary>
	/// Results a calculation function gives besides the tests: for the whole, by mix and by channel.
	/// </summary>
	public class AdditionalResultsContext
	{
		public Dictionary<string, object> AdditionalResults { get; } = new Dictionary<string, object>();
		public Dictionary<string, AdditionalResultForMix> AdditionalMixResults { get; } = new Dictionary<string, AdditionalResultForMix>();
		public Dictionary<string, AdditionalResultForChannel> AdditionalChannelResults { get; } = new Dictionary<string, AdditionalResultForChannel>();
	}

	public class AdditionalResultForMix
	{
		public Dictionary<string, object> ResultsForMix { get; } = new Dictionary<string, object>();
		public Dictionary<string, AdditionalResultForChannel> ChannelResults { get; } = new Dictionary<string, AdditionalResultForChannel>();
	}

	public class AdditionalResultForChannel
	{
		public Dictionary<string, object> Results { get; } = new Dictionary<string, object>();
	}

	/// <summary>
	/// The results of a run: one EndResult a sample, and the results of each reagent by reagent
	/// designation.
	/// </summary>
	public class ResultContext : AdditionalResultsContext
	{
		public List<EndResult> SamplesResults { get; } = new List<EndResult>();
		public Dictionary<string, List<EndResult>> ReagentResults { get; } = new Dictionary<string, List<EndResult>>();
	}

	/// <summary>
	/// The results of one sample, by test designation.
	/// </summary>
	public class EndResult : AdditionalResultsContext
	{
		public Dictionary<string, TestResult> TestResults { get; } = new Dictionary<string, TestResult>();
	}

	public class TestResult
	{
		public bool IsError { get; set; }
		public string ErrorMessage1 { get; set; }
		public string ErrorMessage2 { get; set; }
	}

	public class DigitalTestResult : TestResult
	{
		public double? Result { get; set; }
	}

	public class StringTestResult : TestResult
	{
		public string Result1 { get; set; }
		public string Result2 { get; set; }
	}

	/// <summary>
	/// Result is the designation of the test's enumerable value.
	/// </summary>
	public class EnumTestResult : TestResult
	{
		public string Result { get; set; }
	}

	public class RunInfo
	{
		public Dictionary<string, object> RunValues { get; } = new Dictionary<string, object>();
		public List<PointInfo> Points { get; } = new List<PointInfo>();
	}

	public class PointInfo
	{
		public Dictionary<string, object> PointResults { get; set; }
		public string Name { get; set; }
		public string PointType { get; set; }
		public string PositionName { get; set; }
		public int Position { get; set; }
		public string Color { get; set; }
	}
}

namespace CalculationLib.FilterFunctions
{
	/// <summary>
	/// A filter function: from a point's source and processed results and the parameter values,
	/// gives the point's filtered results.
	/// </summary>
	public interface IFilterFunction
	{
		Dictionary<string, object> CheckValue(Dictionary<string, object> sourcePointResults, Dictionary<string, object> processedPointResults,
			Dictionary<string, double> parameterValues);
	}
}

namespace CalculationLib.MatrixAutoFill
{
	/// <summary>
	/// Six names for three states: a value at or above the positive threshold is Activated ("+"),
	/// one at or below the negative threshold Deactivated ("-"), one between them NotClassified ("?").
	/// </summary>
	public enum ThreasholdResultValue
	{
		Activated,
		Deactivated,
		NotClassified,
		GreaterThanPositive = Activated,
		LessThanNegative = Deactivated,
		GreaterThanNegativeLessThanPositive = NotClassified
	}

	public enum E_ValueSourceType
	{
		Device,
		Test,
		Function,
		ResultFunction
	}

	public enum E_ResultCorrectnessType
	{
		Correct,
		Error
	}

	/// <summary>
	/// One clause value handed to an auto-fill function.
	/// </summary>
	[System.Serializable]
	public class SourceValue
	{
		public ThreasholdResultValue? Value { get; set; }
		public string EnumValue { get; set; }
		public string StringValue { get; set; }
		public E_ValueSourceType ValueSource { get; set; }
		public string ValueName { get; set; }
		public string MixName { get; set; }
		public string ChannelName { get; set; }
		public bool IsVKO { get; set; }
		public string ChannelBinding1 { get; set; }
		public string ChannelBinding2 { get; set; }
		public long? IdTestDetecting { get; set; }
	}

	public class ResultValue
	{
		public E_ResultCorrectnessType ResultType { get; set; }
		public string Value1 { get; set; }
		public string Value2 { get; set; }
		public string ErrorComment1 { get; set; }
		public string ErrorComment2 { get; set; }
	}

	/// <summary>
	/// An auto-fill function: makes the value of test testId from the clause values of a sample.
	/// </summary>
	public interface IMatrixAutoFill
	{
		ResultValue MakeValue(List<SourceValue> sources, long testId);
	}
}
