/*
 * Checks FilterFunctionCalculator.FilterValues, which feeds each pair of source and processed
 * points to a filter function and collects the results into a new RunInfo.
 */
using System.Collections.Generic;
using CalculationLib;
using CalculationLib.FilterFunctions;
using MethodicDescriptionLib.ValuesFiltering;
using Xunit;

namespace MethodicDescriptionLib.Tests
{
	public class FilterFunctionCalculatorTests
	{
		/// <summary>
		/// Keeps the processed Ct when the source Ct is under the parameter "max", else drops it.
		/// </summary>
		class MaxFilter : IFilterFunction
		{
			/// <summary>
			/// The source value decides whether the point is kept, and the processed value is the
			/// one that gets kept. A point without "Ct" or a parameter set without "max" throws
			/// KeyNotFoundException.
			/// </summary>
			public Dictionary<string, object> CheckValue(Dictionary<string, object> sourcePointResults, Dictionary<string, object> processedPointResults,
				Dictionary<string, double> parameterValues)
			{
				var result = new Dictionary<string, object>();
				if ((double)sourcePointResults["Ct"] < parameterValues["max"]) result.Add("Ct", processedPointResults["Ct"]);
				return result;
			}
		}

		/// <summary>
		/// Point names are the run value plus the index, for example "src0", "src1"; each Ct is
		/// stored as a boxed double.
		/// </summary>
		static RunInfo Run(string runValue, params double[] cts)
		{
			var run = new RunInfo();
			run.RunValues.Add("value", runValue);
			for (int i = 0; i < cts.Length; i++)
				run.Points.Add(new PointInfo { Name = runValue + i, Position = i, PointResults = new Dictionary<string, object> { { "Ct", cts[i] } } });
			return run;
		}

		[Fact]
		public void FilterValues_FiltersEachPointPairAndKeepsSourceNamesAndProcessedRunValues()
		{
			var parameters = new Dictionary<string, double> { { "max", 30 } };

			// Worked case: source 25 < 30 keeps the processed 24, and source 35 gives an empty
			// result. The third source point (20) has no processed partner, and only two points
			// are expected.
			var filtered = FilterFunctionCalculator.FilterValues(new MaxFilter(), Run("src", 25, 35, 20), Run("proc", 24, 34), parameters);

			// The run values are expected to come from the processed run, while point names come
			// from the source run.
			Assert.Equal("proc", filtered.RunValues["value"]);
			Assert.Equal(2, filtered.Points.Count);
			Assert.Equal("src0", filtered.Points[0].Name);
			Assert.Equal(24.0, filtered.Points[0].PointResults["Ct"]);
			Assert.Empty(filtered.Points[1].PointResults);
			// A null processed run is expected to give null rather than an exception.
			Assert.Null(FilterFunctionCalculator.FilterValues(new MaxFilter(), Run("src"), null, parameters));
		}
	}
}
