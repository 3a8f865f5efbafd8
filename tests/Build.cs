/*
 * Provides the shared fixtures and factories that the test classes use to build methodics in code.
 * Every description gets a fresh id from NextId, so id-based links such as IdMatrixAutoFill never
 * match an object from another test by accident. Matrix, For and Methodic assemble the
 * descriptions. Sample and Run build the measured input. Calculate and Result wrap
 * MatrixCalculator.Calculate and the lookup of a result.
 */
using System.Collections.Generic;
using System.Linq;
using CalculationLib;
using CalculationLib.MatrixAutoFill;
using DeviceDriverLib;
using MethodicDescriptionLib.MatrixCalculation;

namespace MethodicDescriptionLib.Tests
{
	/// <summary>
	/// Builds methodic parts in code as a caller does: the Ct of channel FAM in mix MIX1, tests,
	/// matrices and runs.
	/// </summary>
	static class Build
	{
		/// <summary>
		/// Static initializers run in textual order, so this field must come before Fam and Mix:
		/// they call NextId while being initialized. The first id handed out is 1001.
		/// </summary>
		static long lastId = 1000;
		/// <summary>
		/// Interlocked keeps ids unique even when xUnit runs test classes in parallel.
		/// </summary>
		public static long NextId() { return System.Threading.Interlocked.Increment(ref lastId); }

		public static readonly ChannelDescription Fam = new ChannelDescription { Id = NextId(), Name = "FAM" };
		/// <summary>
		/// These objects are shared by every test. Sample keys its data by this Designation "MIX1"
		/// and by Fam's Name "FAM".
		/// </summary>
		public static readonly ReactionMixDescription Mix = new ReactionMixDescription { Id = NextId(), Designation = "MIX1", Name1 = "Mix 1" };
		public static readonly DeviceMeasuredValueDescription Ct = new DeviceMeasuredValueDescription { Name = "Ct", Designation = "Ct", IsForEachPoint = true, IsForEachChannel = true };

		/// <summary>
		/// Each string in values becomes an enumerable value whose Designation and Value1 are both
		/// that string. Digital and text tests are built by passing no values.
		/// </summary>
		public static TestDescription Test(string designation, E_ValueType type, params string[] values)
		{
			var test = new TestDescription { Id = NextId(), Designation = designation, Name1 = designation, TestType = type };
			foreach (string value in values)
				test.AvailableValues.Add(new EnumerableValueDescription { Id = NextId(), Designation = value, Value1 = value });
			return test;
		}

		public static EnumerableValueDescription Value(TestDescription test, string designation)
		{
			// Single throws if the test has no value with this designation, or more than one.
			return test.AvailableValues.Single(o => o.Designation == designation);
		}

		/// <summary>
		/// Every column built here reads channel FAM of mix MIX1. A null threshold leaves that side
		/// without a number.
		/// </summary>
		public static ResultInterpretationMatrixClauseColumnDescription Column(ResultIntepretationMatrixSourceDescription source, double? negative, double? positive)
		{
			return new ResultInterpretationMatrixClauseColumnDescription
			{
				Id = NextId(),
				MatrixSource = source,
				ReactionMix = Mix,
				Channel = Fam,
				NegativeThreasholdValue = new ThreasholdValueDescription { ThreasholdValue = negative },
				PositiveThreasholdValue = new ThreasholdValueDescription { ThreasholdValue = positive }
			};
		}

		public static ResultInterpretationMatrixClauseColumnDescription CtColumn(double? negative, double? positive)
		{
			return Column(new ResultIntepretationMatrixSourceDescription { Id = NextId(), DeviceValue = Ct }, negative, positive);
		}

		/// <summary>
		/// A matrix of one clause column and one result column for resultTest; records pairs a
		/// clause ("+", "-", "?" or an EnumerableValueDescription) with a result (an
		/// EnumerableValueDescription or a text).
		/// </summary>
		public static ResultInterpretationMatrixDescription Matrix(ResultInterpretationMatrixClauseColumnDescription column, TestDescription resultTest,
			long? idMatrixAutoFill, params object[] records)
		{
			var matrix = new ResultInterpretationMatrixDescription { Id = NextId() };
			var resultColumn = new ResultInterpretationMatrixResultColumnDescription { Id = NextId(), Test = resultTest, IdMatrixAutoFill = idMatrixAutoFill };
			matrix.ClauseColumns.Add(column);
			matrix.ResultColumns.Add(resultColumn);
			// The records array is read in pairs, clause then result. An odd length makes
			// records[i + 1] throw IndexOutOfRangeException.
			for (int i = 0; i < records.Length; i += 2)
			{
				var record = new ResultInterpretationMatrixRecordDescription();
				var clause = new ResultInterpretationMatrixClauseValueDescription { MatrixClauseColumn = column };
				// An EnumerableValueDescription becomes AvailableValue. Any other object is cast
				// to string, so a value of another type throws InvalidCastException.
				if (records[i] is EnumerableValueDescription) clause.AvailableValue = (EnumerableValueDescription)records[i];
				else clause.ClauseValue = (string)records[i];
				var result = new ResultInterpretationMatrixResultValueDescription { MatrixResultColumn = resultColumn };
				if (records[i + 1] is EnumerableValueDescription) result.AvailableValue = (EnumerableValueDescription)records[i + 1];
				else result.TestValue1 = (string)records[i + 1];
				record.RecordClauseValues.Add(clause);
				record.RecordResultValues.Add(result);
				matrix.Records.Add(record);
			}
			return matrix;
		}

		public static void For(ResultInterpretationMatrixDescription matrix, TestDescription test, params string[] biomaterials)
		{
			// Each biomaterial gets a new BiomaterialDescription with only a Designation. Repeated
			// calls append, so CtMatrix followed by For(..., "Plasma") covers both Blood and
			// Plasma.
			foreach (string biomaterial in biomaterials)
				matrix.BiomaterialTests.Add(new MatrixBiomaterialTestDescription { Test = test, Biomaterial = new BiomaterialDescription { Designation = biomaterial } });
		}

		public static MethodicDescription Methodic(params ResultInterpretationMatrixDescription[] matrices)
		{
			// Only Matrixes is filled, in the order given; Tests and ReactionMixes stay empty.
			var methodic = new MethodicDescription();
			foreach (var matrix in matrices)
				methodic.Matrixes.Add(matrix);
			return methodic;
		}

		public static MeasureContext Sample(string biomaterial, double ct)
		{
			var sample = new MeasureContext { Biomaterial = biomaterial };
			var point = new PointValues();
			point.Channels.Add("FAM", new ChannelValues());
			point.Channels["FAM"].Values.Add("Ct", ct);
			// The keys "MIX1", "FAM" and "Ct" match Mix.Designation, Fam.Name and Ct.Designation.
			sample.Points.Add("MIX1", point);
			return sample;
		}

		public static RunContext Run(params MeasureContext[] samples)
		{
			var run = new RunContext();
			// Samples keep their order, so result index n belongs to the nth sample passed in.
			run.Samples.AddRange(samples);
			return run;
		}

		public static ResultContext Calculate(MethodicDescription methodic, RunContext run, ResultContext fromFunction = null,
			MatrixAutoFillFunctionDescription autoFillDescription = null, IMatrixAutoFill autoFill = null,
			Dictionary<string, object> serieValues = null, Dictionary<string, object> constantValues = null)
		{
			// Null dictionaries are replaced with empty ones, so tests pass only the ones they
			// need.
			return MatrixCalculator.Calculate(methodic, fromFunction, run, serieValues ?? new Dictionary<string, object>(),
				constantValues ?? new Dictionary<string, object>(),
				(long id, out MatrixAutoFillFunctionDescription description) =>
				{
					// A lookup for any id other than the given description's sets description to
					// null and returns null. If the id matches but autoFill was not supplied, it
					// returns the description with a null implementation.
					description = autoFillDescription != null && autoFillDescription.Id == id ? autoFillDescription : null;
					return description == null ? null : autoFill;
				});
		}

		public static TestResult Result(ResultContext results, int sample, string test)
		{
			// Throws KeyNotFoundException if the sample has no result for that test designation.
			return results.SamplesResults[sample].TestResults[test];
		}
	}
}
