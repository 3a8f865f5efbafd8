/*
 * Builds a small methodic entirely in code: mix MIX1 with channel FAM, the enumerable test RES,
 * and a one-column matrix that classifies the Ct against thresholds 20 and 30. It runs four blood
 * samples through MatrixCalculator.Calculate and prints each sample's RES. It then turns a list of
 * values into barcodes and reads them back. The descriptions are linked by object reference and
 * must all be in place before Calculate runs. Auto-fill function 30 reaches the calculator only
 * through the lookup delegate, which hands out BetweenThresholdsAutoFill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalculationLib;
using CalculationLib.MatrixAutoFill;
using DeviceDriverLib;
using MethodicDescriptionLib;
using MethodicDescriptionLib.Enums;
using MethodicDescriptionLib.MatrixCalculation;
using MethodicDescriptionLib.Publication;

namespace Example
{
	/// <summary>
	/// Auto-fill function for the samples no record matches: a value between the thresholds is
	/// reported negative, marked as an error to be repeated.
	/// </summary>
	class BetweenThresholdsAutoFill : IMatrixAutoFill
	{
		/// <summary>
		/// Value1 is always the code "N", whether or not the sample is an error; the description
		/// with id 30 pairs that code with NEG through its ValueCode entries. Only ResultType and
		/// the comment differ between the two cases.
		/// </summary>
		public ResultValue MakeValue(List<SourceValue> sources, long testId)
		{
			// There is one SourceValue per clause column, and a single unclassified column is
			// enough to flag the sample. An empty list gives false, so the sample would come out
			// as a correct "N".
			bool between = sources.Any(o => o.Value == ThreasholdResultValue.NotClassified);
			return new ResultValue
			{
				ResultType = between ? E_ResultCorrectnessType.Error : E_ResultCorrectnessType.Correct,
				Value1 = "N",
				ErrorComment1 = between ? "Ct between the thresholds: repeat the sample" : null
			};
		}
	}

	class Program
	{
		static void Main()
		{
			// A reaction mix MIX1 with the channel FAM, in which the device measures Ct.
			var channel = new ChannelDescription { Id = 2, Name = "FAM" };
			var mix = new ReactionMixDescription { Id = 1, Designation = "MIX1", Name1 = "Mix 1" };
			// The channel belongs to the mix here; the sample data below must use the mix's
			// Designation and the channel's Name as its dictionary keys.
			mix.Channels.Add(channel);
			// Both flags are set because the sample stores Ct per point (mix) and per channel, as
			// Points["MIX1"].Channels["FAM"].Values["Ct"].
			var ct = new DeviceMeasuredValueDescription { Name = "Ct", Designation = "Ct", IsForEachPoint = true, IsForEachChannel = true };

			// The enumerable test RES with the values POS and NEG.
			var pos = new EnumerableValueDescription { Id = 11, Designation = "POS", Value1 = "Positive" };
			var neg = new EnumerableValueDescription { Id = 12, Designation = "NEG", Value1 = "Negative" };
			// TestType Enumerable is why the results are read back as EnumTestResult at the cast
			// below.
			var test = new TestDescription { Id = 10, Designation = "RES", Name1 = "Result", TestType = E_ValueType.Enumerable };
			test.AvailableValues.Add(pos);
			test.AvailableValues.Add(neg);

			// The auto-fill function with id 30, its value codes P and N.
			var autoFill = new MatrixAutoFillFunctionDescription { Id = 30, Name = "Between thresholds", IsForEnumTest = true };
			// These entries translate the code an auto-fill function returns in Value1 into one of
			// the test's enumerable values.
			autoFill.Values.Add(new MatrixAutoFillValueDescription { ValueCode = "P", EnumerableValue = pos });
			autoFill.Values.Add(new MatrixAutoFillValueDescription { ValueCode = "N", EnumerableValue = neg });

			// The matrix: Ct of MIX1/FAM, "-" up to 20, "+" from 30; "+" gives POS, "-" gives NEG.
			var column = new ResultInterpretationMatrixClauseColumnDescription
			{
				Id = 22,
				MatrixSource = new ResultIntepretationMatrixSourceDescription { Id = 21, DeviceValue = ct },
				ReactionMix = mix,
				Channel = channel,
				NegativeThreasholdValue = new ThreasholdValueDescription { ThreasholdValue = 20 },
				PositiveThreasholdValue = new ThreasholdValueDescription { ThreasholdValue = 30 }
			};
			// This id is what ties the result column to the auto-fill function; the delegate
			// passed to Calculate resolves it into the description and the implementation.
			var resultColumn = new ResultInterpretationMatrixResultColumnDescription { Id = 23, Test = test, IdMatrixAutoFill = autoFill.Id };
			var matrix = new ResultInterpretationMatrixDescription { Id = 20, Name = "Ct" };
			matrix.ClauseColumns.Add(column);
			matrix.ResultColumns.Add(resultColumn);
			// Only "+" and "-" get a record; there is none for "?". A Ct strictly between the
			// thresholds therefore matches no record and is left to the auto-fill function.
			foreach (var pair in new[] { Tuple.Create("+", pos), Tuple.Create("-", neg) })
			{
				var record = new ResultInterpretationMatrixRecordDescription();
				record.RecordClauseValues.Add(new ResultInterpretationMatrixClauseValueDescription { MatrixClauseColumn = column, ClauseValue = pair.Item1 });
				record.RecordResultValues.Add(new ResultInterpretationMatrixResultValueDescription { MatrixResultColumn = resultColumn, AvailableValue = pair.Item2 });
				matrix.Records.Add(record);
			}
			var blood = new BiomaterialDescription { Id = 40, Designation = "Blood" };
			// The test is calculated only for samples whose Biomaterial string equals this
			// Designation ("Blood", as set on each sample below).
			matrix.BiomaterialTests.Add(new MatrixBiomaterialTestDescription { Test = test, Biomaterial = blood });

			var methodic = new MethodicDescription { Id = 1, Code = "EX1", Name1 = "Example methodic" };
			methodic.ReactionMixes.Add(mix);
			methodic.Tests.Add(test);
			// Calculate sees the matrix only through methodic.Matrixes.
			methodic.Matrixes.Add(matrix);

			// A run of four blood samples with their Ct.
			var cts = new[] { 35.0, 10.0, 25.0, 30.0 };
			var run = new RunContext();
			foreach (double value in cts)
			{
				var sample = new MeasureContext { Biomaterial = "Blood" };
				var point = new PointValues();
				point.Channels.Add("FAM", new ChannelValues());
				// The value is boxed as a double under the key of the device value's Designation.
				point.Channels["FAM"].Values.Add("Ct", value);
				sample.Points.Add("MIX1", point);
				run.Samples.Add(sample);
			}

			// No calculation-function results are passed (null). The serie and constant
			// dictionaries are empty because the thresholds are fixed numbers. The delegate hands
			// back the description and the implementation only for id 30; for any other id both
			// are null.
			ResultContext results = MatrixCalculator.Calculate(methodic, null, run, new Dictionary<string, object>(), new Dictionary<string, object>(),
				(long id, out MatrixAutoFillFunctionDescription description) =>
				{
					description = id == autoFill.Id ? autoFill : null;
					return description != null ? new BetweenThresholdsAutoFill() : null;
				});

			Console.WriteLine("Matrix calculation");
			for (int i = 0; i < cts.Length; i++)
			{
				// SamplesResults follows the order of run.Samples, so index i matches cts[i].
				// TestResults is keyed by the test's Designation.
				var result = (EnumTestResult)results.SamplesResults[i].TestResults["RES"];
				Console.WriteLine("  sample {0}: Ct {1} -> RES {2}{3}", i + 1, cts[i], result.Result,
					result.IsError ? " (error: " + result.ErrorMessage1 + ")" : "");
			}

			// Barcodes of methodic 457 with two ordinals, an expiry date and a serie name.
			var configuration = new BarcodeConfiguration { BarcodeSize = 13 };
			var values = new List<BarcodeValue>
			{
				new BarcodeValue(457L, BarcodeValueSystemType.MethodicId),
				new BarcodeValue(12.5),
				new BarcodeValue(0.004),
				new BarcodeValue(new DateTime(2027, 6, 30)),
				new BarcodeValue("LOT42")
			};
			// ToList enumerates the generated barcodes once, so the same strings are printed and
			// then passed to GetValues.
			var barcodes = configuration.GenerateBarcodesAlt(values).ToList();
			Console.WriteLine("Barcodes");
			foreach (string barcode in barcodes)
				Console.WriteLine("  " + barcode);
			Console.WriteLine("Values read back");
			foreach (BarcodeValue value in BarcodeConfiguration.GetValues(barcodes, 2))
				Console.WriteLine("  {0}: {1}", value.SystemType, value.Value is DateTime ? ((DateTime)value.Value).ToString("yyyy-MM-dd") : value.Value);
		}
	}
}
