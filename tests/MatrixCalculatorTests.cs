/*
 * Runs MatrixCalculator.Calculate through Build on a Ct matrix that maps "+" to POS and "-" to
 * NEG. It checks record matching, auto-fill for the unmatched samples, the threshold edges and
 * lone thresholds, thresholds read from serie or constant values, and errors for an unknown
 * auto-fill id or duplicate matrices. It also covers sources that are function parameters, a
 * matrix reading another matrix's test, and matrices over two biomaterials.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalculationLib;
using CalculationLib.MatrixAutoFill;
using CommonLib;
using DeviceDriverLib;
using Xunit;

namespace MethodicDescriptionLib.Tests
{
	public class MatrixCalculatorTests
	{
		/// <summary>
		/// Records the sources of every call and the last testId. It always answers with an error
		/// and the code "N", so any sample it handles should come out as NEG with the message
		/// "repeat".
		/// </summary>
		class RecordingAutoFill : IMatrixAutoFill
		{
			public readonly List<List<SourceValue>> Calls = new List<List<SourceValue>>();
			public long TestId;

			public ResultValue MakeValue(List<SourceValue> sources, long testId)
			{
				Calls.Add(sources);
				TestId = testId;
				return new ResultValue { ResultType = E_ResultCorrectnessType.Error, Value1 = "N", ErrorComment1 = "repeat" };
			}
		}

		static TestDescription Res()
		{
			// Every call builds a new RES test with fresh ids, so tests never share values.
			return Build.Test("RES", E_ValueType.Enumerable, "POS", "NEG");
		}

		static ResultInterpretationMatrixDescription CtMatrix(TestDescription res, double? negative, double? positive, long? idMatrixAutoFill = null)
		{
			// There is no "?" record, so a Ct between the thresholds matches nothing and can only
			// be filled by the auto-fill function, when an id is given.
			var matrix = Build.Matrix(Build.CtColumn(negative, positive), res, idMatrixAutoFill, "+", Build.Value(res, "POS"), "-", Build.Value(res, "NEG"));
			Build.For(matrix, res, "Blood");
			return matrix;
		}

		static string Enum(ResultContext results, int sample, string test)
		{
			return ((EnumTestResult)Build.Result(results, sample, test)).Result;
		}

		[Fact]
		public void Calculate_ClassifiesDeviceValuesByRecordsAndAutoFillsTheRest()
		{
			var res = Res();
			var autoFillDescription = new MatrixAutoFillFunctionDescription { Id = Build.NextId() };
			autoFillDescription.Values.Add(new MatrixAutoFillValueDescription { ValueCode = "P", EnumerableValue = Build.Value(res, "POS") });
			autoFillDescription.Values.Add(new MatrixAutoFillValueDescription { ValueCode = "N", EnumerableValue = Build.Value(res, "NEG") });
			var autoFill = new RecordingAutoFill();

			// Worked case: 35 ≥ 30 gives POS, 10 ≤ 20 gives NEG, and 25 lies between the
			// thresholds and goes to RecordingAutoFill. Its "N" maps to NEG through ValueCode, and
			// the result is flagged as an error.
			var results = Build.Calculate(Build.Methodic(CtMatrix(res, 20, 30, autoFillDescription.Id)),
				Build.Run(Build.Sample("Blood", 35), Build.Sample("Blood", 10), Build.Sample("Blood", 25)), null, autoFillDescription, autoFill);

			Assert.Equal("POS", Enum(results, 0, "RES"));
			Assert.Equal("NEG", Enum(results, 1, "RES"));
			Assert.False(Build.Result(results, 0, "RES").IsError);
			Assert.Equal("NEG", Enum(results, 2, "RES"));
			Assert.True(Build.Result(results, 2, "RES").IsError);
			Assert.Equal("repeat", Build.Result(results, 2, "RES").ErrorMessage1);
			// Exactly one call is expected, holding one source, because only sample 3 fell through
			// and the matrix has a single clause column.
			var source = Assert.Single(Assert.Single(autoFill.Calls));
			Assert.Equal(ThreasholdResultValue.NotClassified, source.Value);
			Assert.Equal("Ct", source.ValueName);
			Assert.Equal(E_ValueSourceType.Device, source.ValueSource);
			// The test id handed to the function is the Id of the result column's test.
			Assert.Equal(res.Id, autoFill.TestId);
		}

		[Theory]
		[InlineData(20.0, 30.0, 20.0, "NEG")]
		[InlineData(20.0, 30.0, 30.0, "POS")]
		[InlineData(20.0, null, 25.0, "POS")]
		[InlineData(null, 30.0, 25.0, "NEG")]
		public void Calculate_ThresholdEdgesAndALoneThreshold(double? negative, double? positive, double ct, string expected)
		{
			var res = Res();
			var results = Build.Calculate(Build.Methodic(CtMatrix(res, negative, positive)), Build.Run(Build.Sample("Blood", ct)));

			Assert.Equal(expected, Enum(results, 0, "RES"));
		}

		[Fact]
		public void Calculate_TakesAThresholdFromASerieValueBeforeAConstant()
		{
			var res = Res();
			var matrix = CtMatrix(res, null, null);
			// The negative threshold now names the parameter "T" instead of holding a number; the
			// positive threshold stays null.
			matrix.ClauseColumns[0].NegativeThreasholdValue = new ThreasholdValueDescription
			{
				ConfigurableParameter = new ConfigurableParameterDescription { Id = Build.NextId(), Designation = "T" }
			};
			var run = Build.Run(Build.Sample("Blood", 30));

			var withSerie = Build.Calculate(Build.Methodic(matrix), run, serieValues: new Dictionary<string, object> { { "T", 20.0 } },
				constantValues: new Dictionary<string, object> { { "T", 40.0 } });
			var withConstant = Build.Calculate(Build.Methodic(matrix), run, constantValues: new Dictionary<string, object> { { "T", 40.0 } });

			// With T taken from the serie values (20), the Ct of 30 lies above the threshold and
			// gives POS. With only the constant value (40), 30 lies below it and gives NEG, so the
			// serie value must take precedence. The same run object is reused for both
			// calculations.
			Assert.Equal("POS", Enum(withSerie, 0, "RES"));
			Assert.Equal("NEG", Enum(withConstant, 0, "RES"));
		}

		[Fact]
		public void Calculate_UnknownAutoFillFunctionThrows()
		{
			var res = Res();
			// This fresh id matches no description, so Build's lookup returns null for it.
			var methodic = Build.Methodic(CtMatrix(res, 20, 30, Build.NextId()));

			var error = Assert.Throws<UnknownException>(() => Build.Calculate(methodic, Build.Run(Build.Sample("Blood", 25))));
			Assert.Contains("not found", error.Message);
		}

		[Fact]
		public void Calculate_TwoMatricesForOneTestThrow()
		{
			var res = Res();
			var methodic = Build.Methodic(CtMatrix(res, 20, 30), CtMatrix(res, 10, 40));

			// Assert.Throws requires the exact type Exception; a subclass would fail this test.
			var error = Assert.Throws<Exception>(() => Build.Calculate(methodic, Build.Run(Build.Sample("Blood", 25))));
			Assert.Contains("Duplicate matrixes for test \"RES\"", error.Message);
		}

		[Fact]
		public void Calculate_MatrixWithoutDeviceColumnReadsAFunctionParameter()
		{
			var res = Res();
			var parameter = new ResultCalculationFunctionResultDescription { Id = Build.NextId(), Designation = "Conc", IsForEachSample = true };
			// The source is a per-sample function result rather than a device value. With
			// thresholds 1 and 2, the value 5.0 gives POS, while the sample's Ct of 0 would have
			// given NEG, so the result proves the parameter was read.
			var matrix = Build.Matrix(Build.Column(new ResultIntepretationMatrixSourceDescription { Id = Build.NextId(), ResultFunctionParameter = parameter }, 1, 2),
				res, null, "+", Build.Value(res, "POS"), "-", Build.Value(res, "NEG"));
			Build.For(matrix, res, "Blood");
			var fromFunction = new ResultContext();
			fromFunction.SamplesResults.Add(new EndResult());
			// The function result must sit at the sample's index and under the parameter's
			// Designation "Conc".
			fromFunction.SamplesResults[0].AdditionalResults.Add("Conc", 5.0);

			var results = Build.Calculate(Build.Methodic(matrix), Build.Run(Build.Sample("Blood", 0)), fromFunction);

			Assert.Equal("POS", Enum(results, 0, "RES"));
		}

		[Fact]
		public void Calculate_ChainedMatrixReadsTheTestTheOtherMatrixCalculated()
		{
			var res = Res();
			var final = Build.Test("FINAL", E_ValueType.Text);
			// Matrix b classifies RES values into the text test FINAL, using enumerable values as
			// clauses and text results.
			var b = Build.Matrix(Build.Column(new ResultIntepretationMatrixSourceDescription { Id = Build.NextId(), Test = res }, null, null),
				final, null, Build.Value(res, "POS"), "Detected", Build.Value(res, "NEG"), "Not detected");
			Build.For(b, final, "Blood");

			// b is listed before the matrix that produces RES, yet both samples are expected to
			// get FINAL. The calculation therefore has to follow the dependency rather than the
			// list order.
			var results = Build.Calculate(Build.Methodic(b, CtMatrix(res, 20, 30)), Build.Run(Build.Sample("Blood", 35), Build.Sample("Blood", 10)));

			Assert.Equal("POS", Enum(results, 0, "RES"));
			// FINAL is a text test, so its result is a StringTestResult and the text is in
			// Result1.
			Assert.Equal("Detected", ((StringTestResult)Build.Result(results, 0, "FINAL")).Result1);
			Assert.Equal("NEG", Enum(results, 1, "RES"));
			Assert.Equal("Not detected", ((StringTestResult)Build.Result(results, 1, "FINAL")).Result1);
		}

		[Fact]
		public void Calculate_MatrixOfTwoBiomaterialsFillsTheSamplesOfEach()
		{
			var res = Res();
			var matrix = CtMatrix(res, 20, 30);
			// For appends, so the matrix now covers Blood and Plasma. Sample 1 (Blood, 10) gives
			// NEG and sample 2 (Plasma, 35) gives POS.
			Build.For(matrix, res, "Plasma");

			var results = Build.Calculate(Build.Methodic(matrix), Build.Run(Build.Sample("Blood", 10), Build.Sample("Plasma", 35)));

			Assert.Equal("NEG", Enum(results, 0, "RES"));
			Assert.Equal("POS", Enum(results, 1, "RES"));
		}
	}
}
