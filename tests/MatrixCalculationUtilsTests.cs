/*
 * Checks MatrixCalculationUtils.MakeSourceValue, which turns one clause cell into a SourceValue.
 * That value carries the classified value, the key of the cell, and the details of the cell's
 * column: the source type, the value name, the mix, the channel and that channel's VKO, binding
 * and detecting test.
 */
using System;
using CalculationLib.MatrixAutoFill;
using DeviceDriverLib;
using MethodicDescriptionLib.MatrixCalculation;
using Xunit;

namespace MethodicDescriptionLib.Tests
{
	public class MatrixCalculationUtilsTests
	{
		[Fact]
		public void MakeSourceValue_CarriesTheCellAndItsKey()
		{
			var detected = Build.Test("DET", E_ValueType.Digital);
			var channel = new ChannelDescription { Name = "ROX", IsVKO = true, ChannelBinding1 = "B1", Test = detected };
			var column = Build.CtColumn(20, 30);
			// Only this column's channel is replaced; the shared Build.Fam is left untouched.
			column.Channel = channel;

			var value = MatrixCalculationUtils.MakeSourceValue(new ResultInterpretationMatrixClauseValueDescription { MatrixClauseColumn = column, ClauseValue = "+" });

			// The clause "+" is expected to become Activated, and the same "+" is kept as
			// KeyValue.
			Assert.Equal(ThreasholdResultValue.Activated, value.Value);
			Assert.Equal("+", value.KeyValue);
			Assert.Equal(E_ValueSourceType.Device, value.ValueSource);
			// ValueName comes from the device value's Designation, and MixName from the mix's
			// Designation.
			Assert.Equal("Ct", value.ValueName);
			Assert.Equal("MIX1", value.MixName);
			Assert.Equal("ROX", value.ChannelName);
			Assert.True(value.IsVKO);
			Assert.Equal("B1", value.ChannelBinding1);
			// IdTestDetecting is expected to be the Id of the test linked to the channel.
			Assert.Equal(detected.Id, value.IdTestDetecting);
		}

		[Fact]
		public void MakeSourceValue_EnumerableTestCellKeysByDesignationAndOtherTextHasNoKey()
		{
			var res = Build.Test("RES", E_ValueType.Enumerable, "POS", "NEG");
			var testColumn = Build.Column(new ResultIntepretationMatrixSourceDescription { Test = res }, null, null);

			// A column whose source is a test keys the cell by the Designation of the chosen
			// enumerable value ("NEG").
			var enumerable = MatrixCalculationUtils.MakeSourceValue(new ResultInterpretationMatrixClauseValueDescription { MatrixClauseColumn = testColumn, AvailableValue = Build.Value(res, "NEG") });
			var unknown = MatrixCalculationUtils.MakeSourceValue(new ResultInterpretationMatrixClauseValueDescription { MatrixClauseColumn = Build.CtColumn(20, 30), ClauseValue = "x" });

			Assert.Equal("NEG", enumerable.KeyValue);
			Assert.Equal(E_ValueSourceType.Test, enumerable.ValueSource);
			Assert.Equal("RES", enumerable.ValueName);
			// MakeSourceValue itself accepts the text "x"; only reading KeyValue throws, because
			// "x" is none of the known clause texts.
			Assert.Throws<ArgumentOutOfRangeException>(() => unknown.KeyValue);
		}
	}
}
