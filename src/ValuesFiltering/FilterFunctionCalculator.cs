/*
 * Builds a filtered copy of a run. Run values are copied from the processed run, and each point
 * pairs the source and processed points at the same position, taking its results from the filter
 * function and its descriptive fields from the source point.
 */
using System.Collections.Generic;
using CalculationLib.FilterFunctions;
using CalculationLib;

namespace MethodicDescriptionLib.ValuesFiltering
{
	public class FilterFunctionCalculator
	{
		public static RunInfo FilterValues(IFilterFunction filterFunction, RunInfo srcRun, RunInfo processedRun, Dictionary<string, double> parameterValues)
		{
			// Any null argument gives null instead of a run.
			if ((filterFunction != null) && (processedRun != null) && (srcRun != null) && (parameterValues != null))
			{
				RunInfo ri = new RunInfo();
				
				foreach (var rv in processedRun.RunValues)
				{
					ri.RunValues.Add(rv.Key, rv.Value);
				}
				

				var en1 = srcRun.Points.GetEnumerator();
				var en2 = processedRun.Points.GetEnumerator();
				// Both lists are walked in step and the walk stops at the shorter one, so 5 source
				// and 3 processed points give 3 result points.
				while (en1.MoveNext() && en2.MoveNext())
				{
					var pi = new PointInfo { PointResults = filterFunction.CheckValue(en1.Current.PointResults, en2.Current.PointResults, parameterValues), Name = en1.Current.Name, PointType = en1.Current.PointType, PositionName = en1.Current.PositionName, Position = en1.Current.Position, Color = en1.Current.Color };
					ri.Points.Add(pi);
				}
				
				return ri;
			}
			return null;
		}
	}
}
