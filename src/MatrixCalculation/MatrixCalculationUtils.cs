/*
 * Converts one interpretation-matrix clause cell into a SourceValueExt for the auto-fill
 * calculation. The value comes from the cell, and the source, mix and channel details come from
 * the cell's column.
 */
using System.Linq;
using CalculationLib;
using DeviceDriverLib;
using CalculationLib.MatrixAutoFill;

namespace MethodicDescriptionLib.MatrixCalculation
{
	public class MatrixCalculationUtils
	{
		/// <summary>
		/// MatrixClauseColumn and its MatrixSource are dereferenced without checks, so both must be
		/// set.
		/// </summary>
		public static SourceValueExt MakeSourceValue(ResultInterpretationMatrixClauseValueDescription clauseValue)
		{
			SourceValueExt sourceValue = new SourceValueExt();
			// Enumerable tests carry their value as the clause's AvailableValue; other sources use
			// the clause's text symbol.
			if (clauseValue.MatrixClauseColumn.MatrixSource.Test != null && 
				clauseValue.MatrixClauseColumn.MatrixSource.Test.TestType == E_ValueType.Enumerable)
			{
				sourceValue.StringValue = null;
				sourceValue.Value = null;
				sourceValue.EnumerableValue = clauseValue.AvailableValue;
			}
			else
			{
				sourceValue.EnumValue = null;
				sourceValue.StringValue = null;
				// Maps '+' to Activated, '-' to Deactivated and '?' to NotClassified; any other
				// text leaves Value as the new SourceValueExt had it. For example, a '-' cell
				// gives Deactivated, which KeyValue turns back into '-'.
				if (clauseValue.ClauseValue == "+")
					sourceValue.Value = ThreasholdResultValue.Activated;
				else if (clauseValue.ClauseValue == "-")
					sourceValue.Value = ThreasholdResultValue.Deactivated;
				else if (clauseValue.ClauseValue == "?")
					sourceValue.Value = ThreasholdResultValue.NotClassified;
			}

			// Source priority is device value, then test, then result function parameter; with
			// none set, ValueSource and ValueName keep their defaults.
			if (clauseValue.MatrixClauseColumn.MatrixSource.DeviceValue != null)
			{
				sourceValue.ValueSource = E_ValueSourceType.Device;
				sourceValue.ValueName = clauseValue.MatrixClauseColumn.MatrixSource.DeviceValue.Designation;
			}
			else if (clauseValue.MatrixClauseColumn.MatrixSource.Test != null)
			{
				sourceValue.ValueSource = E_ValueSourceType.Test;
				sourceValue.ValueName = clauseValue.MatrixClauseColumn.MatrixSource.Test.Designation;
			}
			else if (clauseValue.MatrixClauseColumn.MatrixSource.ResultFunctionParameter != null)
			{
				sourceValue.ValueSource = E_ValueSourceType.ResultFunction;
				sourceValue.ValueName = clauseValue.MatrixClauseColumn.MatrixSource.ResultFunctionParameter.Designation;
			}

			// Mix and channel fields stay unset when the column has none.
			if (clauseValue.MatrixClauseColumn.ReactionMix != null)
			{
				sourceValue.MixName = clauseValue.MatrixClauseColumn.ReactionMix.Designation;
			}

			if (clauseValue.MatrixClauseColumn.Channel != null)
			{
				sourceValue.ChannelName = clauseValue.MatrixClauseColumn.Channel.Name;
				sourceValue.IsVKO = clauseValue.MatrixClauseColumn.Channel.IsVKO;
				sourceValue.ChannelBinding1 = clauseValue.MatrixClauseColumn.Channel.ChannelBinding1;
				sourceValue.ChannelBinding2 = clauseValue.MatrixClauseColumn.Channel.ChannelBinding2;

				sourceValue.IdTestDetecting = clauseValue.MatrixClauseColumn.Channel.IdTest;
			}

			return sourceValue;
		}
	}
}
