/*
 * Applies result interpretation matrixes to measured samples and reagents, and writes text and
 * enumerable test results into a ResultContext. Calculate builds a Calculation. The Calculation
 * groups samples by biomaterial designation and puts all reagent measurements into one group. It
 * pairs each measurement with its EndResult by position and registers each matrix under the tests
 * it produces. Each group fills per-sample source values for every clause column, from device
 * readings, result function outputs or other tests, and turns numbers into threshold categories. A
 * record tree built from the matrix rows is walked with those values: a matching record writes its
 * result values, and no match falls back to auto-fill functions fetched through the supplied
 * delegate and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Wintellect.PowerCollections;

using CalculationLib;
using CalculationLib.MatrixAutoFill;

using DeviceDriverLib;
using CommonLib;

namespace MethodicDescriptionLib.MatrixCalculation
{
    /// <summary>
    /// Static entry point; the nested classes below hold all the state of one call to Calculate.
    /// </summary>
    public class MatrixCalculator
    {
        /// <summary>
        /// The returned context is the passed one with test results added. When null was passed, it
        /// is a new one shaped from the measured values by the Calculation constructor.
        /// </summary>
        public static ResultContext Calculate(MethodicDescription methodic, ResultContext resultContextFromFunction, 
            RunContext filteredMeasuredValues, Dictionary<string, object> serieValues, Dictionary<string, object> constantValues,
            GetMatrixAutoFillFunctionObjectDelegate getMatrixAutoFillFunctionObjectDelegate)
        {
            // With no matrixes nothing is computed, and a null context comes back as null.
            if (methodic.Matrixes.Count == 0) return resultContextFromFunction;
            Calculation calculation = new Calculation(methodic, resultContextFromFunction, filteredMeasuredValues, serieValues, constantValues, getMatrixAutoFillFunctionObjectDelegate);
            return calculation.Calculate();
        }

        /// <summary>
        /// Resolves an auto-fill function by id, returning the implementation and handing back its
        /// value mapping through the out parameter. GetMatrixAutoFillFunction throws when either of
        /// the two is null.
        /// </summary>
        public delegate IMatrixAutoFill GetMatrixAutoFillFunctionObjectDelegate(long id, out MatrixAutoFillFunctionDescription functionDescription);

        /// <summary>
        /// Holds the state of one matrix run: one BiomaterialCalculation per biomaterial
        /// designation, one for all reagents, and per-id caches of auto-fill functions with their
        /// value-code maps in both directions. The constructor wires samples and matrixes into the
        /// groups, and Calculate must run after it.
        /// </summary>
        class Calculation
        {
            /// <summary>
            /// Series and constant values are read by GetThreasholdValue for thresholds given as
            /// configurable parameters, with series values checked first.
            /// </summary>
            public Dictionary<string, object> SerieValues
            {
                get { return serieValues; }
            }
            public Dictionary<string, object> ConstantValues
            {
                get { return constantValues; }
            }
            /// <summary>
            /// Never null once the constructor has run; the groups read function outputs from it
            /// and write test results into the EndResults it holds.
            /// </summary>
            public ResultContext ResultContextFromFunction
            {
                get { return resultContextFromFunction; }
            }

            /// <summary>
            /// All wiring happens here: groups are formed, samples are paired with results, and
            /// matrixes are registered. Nothing is computed until Calculate.
            /// </summary>
            public Calculation(MethodicDescription methodic, ResultContext resultContextFromFunction, RunContext filteredMeasuredValues, Dictionary<string, object> serieValues,
                Dictionary<string, object> constantValues, GetMatrixAutoFillFunctionObjectDelegate getMatrixAutoFillFunctionObjectDelegate)
            {
                getMatrixAutoFillFunctionObject = getMatrixAutoFillFunctionObjectDelegate;

                this.methodic = methodic;
                this.resultContextFromFunction = resultContextFromFunction;
                this.serieValues = serieValues;
                this.constantValues = constantValues;

                // With no result function output, an empty EndResult is created per sample and per
                // reagent measurement, so matrix results have somewhere to go. The shapes mirror
                // the measured values, so the pairing below matches every measurement.
                if (resultContextFromFunction == null)
                {
                    this.resultContextFromFunction = new ResultContext();
                    foreach (MeasureContext sample in filteredMeasuredValues.Samples)
                    {
                        this.resultContextFromFunction.SamplesResults.Add(new EndResult());
                    }
                    foreach (var reagentPair in filteredMeasuredValues.ReagentValues)
                    {
                        List<EndResult> list = new List<EndResult>();
                        this.resultContextFromFunction.ReagentResults.Add(reagentPair.Key, list);
                        foreach (MeasureContext reagent in reagentPair.Value)
                        {
                            MeasureContext r = reagent;
                            list.Add(new EndResult());
                        }
                    }
                }

                // Samples and their EndResults are paired by position. If there are fewer results
                // than samples, the extra samples are dropped; extra results are left without a
                // sample. Example: 3 samples and 2 results put only the first two samples into
                // groups.
                IEnumerator<EndResult> measureResults = this.resultContextFromFunction.SamplesResults.GetEnumerator();
                foreach (MeasureContext sample in filteredMeasuredValues.Samples)
                {
                    if (!measureResults.MoveNext())
                    {
                        break;
                    }
                    // Groups are keyed by the sample's biomaterial designation, so samples of one
                    // biomaterial share a group and its set of matrixes.
                    BiomaterialCalculation biomaterialCalculation = GetOrCreateBiomaterialCalculation(sample.Biomaterial);
                    biomaterialCalculation.AddSample(sample, measureResults.Current, null);
                }

                // All reagent measurements go into this single group, each tagged with its
                // ReagentDescription so that FillEndResult can pick the result columns meant for
                // that reagent.
                reagentsCalculation = new BiomaterialCalculation(this, methodic);
                // Only reagents listed in the methodic and present in both the measured values and
                // the results are used. The same positional pairing and truncation applies per
                // reagent designation.
                foreach (ReagentDescription reagentObject in methodic.Reagents)
                {
                    if (filteredMeasuredValues.ReagentValues.ContainsKey(reagentObject.Designation) &&
                        this.resultContextFromFunction.ReagentResults.ContainsKey(reagentObject.Designation))
                    {
                        IEnumerator<EndResult> eres = this.resultContextFromFunction.ReagentResults[reagentObject.Designation].GetEnumerator();
                        foreach (MeasureContext reagent in filteredMeasuredValues.ReagentValues[reagentObject.Designation])
                        {
                            MeasureContext r = reagent;
                            if (eres.MoveNext())
                            {
                                reagentsCalculation.AddSample(r, eres.Current, reagentObject);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }

                // Reagent matrixes are registered under the reagent group once per test. Other
                // matrixes go to the group of each listed biomaterial that has samples, and a
                // biomaterial without samples is skipped. A second matrix for the same test in one
                // group makes AddMatrix throw.
                foreach (ResultInterpretationMatrixDescription matrix in methodic.Matrixes)
                {
                    // One MatrixCalculation is created per matrix and registered under every one
                    // of its biomaterial tests. Its record tree is therefore shared by all of them;
                    // each group fills its own samples' source values.
                    MatrixCalculation matrixCalculation = new MatrixCalculation(matrix);
                    if (matrix.IsForReagents)
                    {
                        foreach (MatrixBiomaterialTestDescription biomaterialTest in matrix.BiomaterialTests)
                        {
                            MatrixBiomaterialTestDescription b = biomaterialTest;
                            // The same MatrixCalculation is added for each listed test, so a
                            // reagent matrix listing one test twice throws on the second
                            // AddMatrix.
                            reagentsCalculation.AddMatrix(matrixCalculation, b.Test);
                        }
                    }
                    else
                    {
                        foreach (MatrixBiomaterialTestDescription biomaterialTest in matrix.BiomaterialTests)
                        {
                            MatrixBiomaterialTestDescription b = biomaterialTest;
                            if (biomaterialCalculations.ContainsKey(b.Biomaterial.Designation))
                            {
                                biomaterialCalculations[b.Biomaterial.Designation].AddMatrix(matrixCalculation, b.Test);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The reagent group runs first, then each biomaterial group in dictionary order. Each
            /// group writes only into its own samples' EndResults, while the auto-fill caches carry
            /// over from one group to the next.
            /// </summary>
            public ResultContext Calculate()
            {
                reagentsCalculation.Calculate();
                foreach (BiomaterialCalculation biomaterialCalculation in biomaterialCalculations.Values)
                {
                    biomaterialCalculation.Calculate();
                }

                return ResultContextFromFunction;
            }

            /// <summary>
            /// Creates a group the first time a designation is seen, so the dictionary holds only
            /// biomaterials that have samples.
            /// </summary>
            BiomaterialCalculation GetOrCreateBiomaterialCalculation(string designation)
            {
                if (biomaterialCalculations.ContainsKey(designation))
                {
                    return biomaterialCalculations[designation];
                }
                else
                {
                    BiomaterialCalculation biomaterialCalculation = new BiomaterialCalculation(this, methodic);
                    biomaterialCalculations.Add(designation, biomaterialCalculation);
                    return biomaterialCalculation;
                }
            }
            Dictionary<string, BiomaterialCalculation> biomaterialCalculations = new Dictionary<string, BiomaterialCalculation>();

            /// <summary>
            /// Three caches keyed by auto-fill function id, filled together by
            /// GetMatrixAutoFillFunction: the implementation, enumerable value id to value code,
            /// and value code back to enumerable value.
            /// </summary>
            Dictionary<long, IMatrixAutoFill> matrixAutoFillFunctionDict = new Dictionary<long, IMatrixAutoFill>();
            Dictionary<long, Dictionary<long, string>> matrixAutoFillFunctionValueCodeDict = new Dictionary<long, Dictionary<long, string>>();
            Dictionary<long, Dictionary<string, EnumerableValueDescription>> matrixAutoFillFunctionValueCodeInvertDict = new Dictionary<long, Dictionary<string, EnumerableValueDescription>>();

            /// <summary>
            /// Loads a function once per id and keeps it for the rest of the run. Both value maps
            /// are built with Add, so a repeated enumerable value id or value code throws
            /// ArgumentException. The two lookups below return null for an id until this has run
            /// for it.
            /// </summary>
            public IMatrixAutoFill GetMatrixAutoFillFunction(long id)
            {
                if (matrixAutoFillFunctionDict.ContainsKey(id)) return matrixAutoFillFunctionDict[id];
                MatrixAutoFillFunctionDescription functionDescription;
                IMatrixAutoFill matrixAutoFillFunction = getMatrixAutoFillFunctionObject.Invoke(id, out functionDescription);
                // A missing implementation or a missing description is reported as
                // UnknownException, with the id in the message.
                if (matrixAutoFillFunction == null || functionDescription == null)
                {
                    throw new UnknownException(string.Format("Matrix auto fill function with id {0} not found", id), null);
                }
                matrixAutoFillFunctionDict.Add(id, matrixAutoFillFunction);
                Dictionary<long, string> valueCodeDict = new Dictionary<long, string>();
                Dictionary<string, EnumerableValueDescription> valueCodeInvertDict = new Dictionary<string, EnumerableValueDescription>();
                matrixAutoFillFunctionValueCodeDict.Add(id, valueCodeDict);
                matrixAutoFillFunctionValueCodeInvertDict.Add(id, valueCodeInvertDict);
                foreach (MatrixAutoFillValueDescription value in functionDescription.Values)
                {
                    valueCodeDict.Add(value.IdEnumerableValue, value.ValueCode);
                    valueCodeInvertDict.Add(value.ValueCode, value.EnumerableValue);
                }
                return matrixAutoFillFunction;
            }
            /// <summary>
            /// Maps an enumerable value id to the code the auto-fill function expects. Returns null
            /// if the function was not loaded or the id has no code. FillEndResult stores the
            /// result in EnumValue before calling MakeValue.
            /// </summary>
            public string GetMatrixAutoFillFunctionValueCode(long functionId, long enumId)
            {
                if (matrixAutoFillFunctionValueCodeDict.ContainsKey(functionId))
                {
                    if (matrixAutoFillFunctionValueCodeDict[functionId].ContainsKey(enumId)) return matrixAutoFillFunctionValueCodeDict[functionId][enumId];
                }
                return null;
            }
            /// <summary>
            /// Reverse lookup that turns a code returned by an auto-fill function into an
            /// enumerable value. Returns null when the function or the code is unknown;
            /// FillEndResult then leaves the enum result's value as it was.
            /// </summary>
            public EnumerableValueDescription GetEnum(long functionId, string matrixAutoFillFunctionValueCode)
            {
                if (matrixAutoFillFunctionValueCodeInvertDict.ContainsKey(functionId))
                {
                    if (matrixAutoFillFunctionValueCodeInvertDict[functionId].ContainsKey(matrixAutoFillFunctionValueCode)) return matrixAutoFillFunctionValueCodeInvertDict[functionId][matrixAutoFillFunctionValueCode];
                }
                return null;
            }

            MethodicDescription methodic;
            ResultContext resultContextFromFunction;
            BiomaterialCalculation reagentsCalculation;
            Dictionary<string, object> serieValues;
            Dictionary<string, object> constantValues;
            GetMatrixAutoFillFunctionObjectDelegate getMatrixAutoFillFunctionObject;
        }

        /// <summary>
        /// One group of samples, either one biomaterial or all reagents, together with the matrixes
        /// registered for it by test id. Calculate runs each matrix whose test is not produced by
        /// the result calculation function. CalculateMatrix fills source values, may run first the
        /// matrixes whose tests feed it, and writes end results.
        /// </summary>
        class BiomaterialCalculation
        {
            /// <summary>
            /// Collects the ids of tests the result calculation function already produces. Matrixes
            /// for these tests are skipped, and such tests are read as matrix sources without
            /// further calculation.
            /// </summary>
            public BiomaterialCalculation(Calculation parent, MethodicDescription methodic)
            {
                this.parent = parent;
                if (methodic.ResultCalculationFunction != null)
                {
                    foreach (TestDescription test in methodic.ResultCalculationFunction.CalculatedTests)
                    {
                        calculatedTestIds.Add(test.Id);
                    }
                }
            }

            public Calculation Parent
            {
                get { return parent; }
            }

            /// <summary>
            /// The reagent is null for biomaterial samples. FillEndResult compares it with each
            /// result column's reagent, so biomaterial samples only receive columns that have no
            /// reagent.
            /// </summary>
            public void AddSample(MeasureContext sample, EndResult endResult, ReagentDescription reagent)
            {
                samples.Add(new SampleCalculation(sample, endResult, reagent));
            }

            /// <summary>
            /// Matrixes are keyed by the test they produce, which lets CalculateMatrix find the
            /// matrix behind a test-sourced clause column. Two matrixes for one test in a group
            /// throw.
            /// </summary>
            public void AddMatrix(MatrixCalculation matrixCalculation, TestDescription test)
            {
                if (matrixCalculations.ContainsKey(test.Id))
                {
                    throw new Exception(string.Format("Duplicate matrixes for test \"{0}\".", test.Designation));
                }
                matrixCalculations.Add(test.Id, matrixCalculation);
            }

            /// <summary>
            /// Iterates in dictionary order. A matrix that depends on another still works, because
            /// CalculateMatrix runs the dependency first.
            /// </summary>
            public void Calculate()
            {
                foreach (var pair in matrixCalculations)
                {
                    if (!calculatedTestIds.Contains(pair.Key))
                    {
                        CalculateMatrix(pair.Value);
                    }
                }
            }

            /// <summary>
            /// A fixed value wins over a configurable parameter, which is looked up by designation
            /// in the series values, then in the constants. The stored object is unboxed to double,
            /// so a parameter held as another type throws InvalidCastException. Null means nothing
            /// was found, that is, no threshold on that side.
            /// </summary>
            private double? GetThreasholdValue(ThreasholdValueDescription threasholdValue)
            {
                if (threasholdValue != null)
                {
                    if (threasholdValue.ThreasholdValue != null)
                    {
                        return threasholdValue.ThreasholdValue.Value;
                    }
                    else if (threasholdValue.ConfigurableParameter != null)
                    {
                        if (parent.SerieValues.ContainsKey(threasholdValue.ConfigurableParameter.Designation))
                        {
                            return (double) parent.SerieValues[threasholdValue.ConfigurableParameter.Designation];
                        }
                        else if (parent.ConstantValues.ContainsKey(threasholdValue.ConfigurableParameter.Designation))
                        {
                            return (double) parent.ConstantValues[threasholdValue.ConfigurableParameter.Designation];
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// Builds the source value for one column. Mix and channel details come from the
            /// column, not from the measurement, and a column without a channel is marked as not
            /// VKO. The number is stored only as a threshold category and only when a value is
            /// given; enum sources pass null and set EnumerableValue afterwards.
            /// </summary>
            private SourceValueExt MakeSourceValueForClauseColumn(ResultInterpretationMatrixClauseColumnDescription clauseColumn, double? value, double? negativeThreasholdValue, double? positiveThreasholdValue,
                E_ValueSourceType valueSourceType)
            {
                SourceValueExt v = new SourceValueExt();
                if (clauseColumn.ReactionMix != null)
                {
                    v.MixName = clauseColumn.ReactionMix.Name1;
                }
                if (clauseColumn.Channel != null)
                {
                    v.ChannelName = clauseColumn.Channel.Name;
                    v.IsVKO = clauseColumn.Channel.IsVKO;
                    v.ChannelBinding1 = clauseColumn.Channel.ChannelBinding1;
                    v.ChannelBinding2 = clauseColumn.Channel.ChannelBinding2;
                    v.IdTestDetecting = clauseColumn.Channel.IdTest;
                }
                else v.IsVKO = false;
                if (value.HasValue)
                {
                    v.Value = ConvertValueWithThreasholds(value.Value, negativeThreasholdValue, positiveThreasholdValue);
                }
                v.ValueSource = valueSourceType;
                return v;
            }

            /// <summary>
            /// Reads the device value by the column's mix designation, channel name and device
            /// value designation. If any level is missing or the value is not a double, the column
            /// gets no source value, and FindRecord then returns null for this sample. The column's
            /// ReactionMix and Channel are both dereferenced here, so both must be set.
            /// </summary>
            private void FillDeviceValue(Dictionary<long, SourceValue> sourceValues,
                ResultInterpretationMatrixClauseColumnDescription clauseColumn, MeasureContext measureContext,
                double? negativeThreasholdValue, double? positiveThreasholdValue)
            {
                if (measureContext.Points.ContainsKey(clauseColumn.ReactionMix.Designation) &&
                    measureContext.Points[clauseColumn.ReactionMix.Designation].
                        Channels.ContainsKey(clauseColumn.Channel.Name) &&
                    measureContext.Points[clauseColumn.ReactionMix.Designation].Channels[clauseColumn.Channel.Name].
                        Values.ContainsKey(clauseColumn.MatrixSource.DeviceValue.Designation))
                {
                    object value =
                        measureContext.Points[clauseColumn.ReactionMix.Designation].
                            Channels[clauseColumn.Channel.Name].Values[clauseColumn.MatrixSource.DeviceValue.Designation];
                    if (value is double)
                    {
                        SourceValueExt v = MakeSourceValueForClauseColumn(clauseColumn, (double)value, negativeThreasholdValue, positiveThreasholdValue, E_ValueSourceType.Device);
                        v.ValueName = clauseColumn.MatrixSource.DeviceResultName;

                        // Add throws on a repeated column id. Each column is filled at most once
                        // per matrix and group because of filledMatrixIds.
                        sourceValues.Add(clauseColumn.Id, v);
                    }
                }
            }

            /// <summary>
            /// The path is the mix's results, then that mix's channel results, then the parameter
            /// designation. The stored object is unboxed to double.
            /// </summary>
            private void FillCalcFunctionParameterForMixAndPoint(Dictionary<long, SourceValue> sourceValues,
                ResultInterpretationMatrixClauseColumnDescription clauseColumn, AdditionalResultsContext endResult,
                double? negativeThreasholdValue, double? positiveThreasholdValue)
            {
                if (endResult.AdditionalMixResults.ContainsKey(clauseColumn.ReactionMix.Designation))
                {
                    AdditionalResultForMix additionalResultForMix = endResult.AdditionalMixResults[clauseColumn.ReactionMix.Designation];
                    if (additionalResultForMix.ChannelResults.ContainsKey(clauseColumn.Channel.Name))
                    {
                        AdditionalResultForChannel additionalResultForChannel = additionalResultForMix.ChannelResults[clauseColumn.Channel.Name];
                        if (additionalResultForChannel.Results.ContainsKey(clauseColumn.MatrixSource.ResultFunctionParameter.Designation))
                        {
                            SourceValueExt v = MakeSourceValueForClauseColumn(clauseColumn, (double)
                                                                   additionalResultForChannel.Results[clauseColumn.MatrixSource.ResultFunctionParameter.Designation], negativeThreasholdValue, positiveThreasholdValue, E_ValueSourceType.Function);
                            v.ValueName = clauseColumn.MatrixSource.ResultFunctionParameter.Designation;

                            sourceValues.Add(clauseColumn.Id, v);
                        }
                    }
                }
            }

            /// <summary>
            /// Per-mix parameter, read from the mix's ResultsForMix regardless of channel.
            /// </summary>
            private void FillCalcFunctionParameterForMix(Dictionary<long, SourceValue> sourceValues,
                ResultInterpretationMatrixClauseColumnDescription clauseColumn, AdditionalResultsContext endResult,
                double? negativeThreasholdValue, double? positiveThreasholdValue)
            {
                if (endResult.AdditionalMixResults.ContainsKey(clauseColumn.ReactionMix.Designation))
                {
                    AdditionalResultForMix additionalResultForMix = endResult.AdditionalMixResults[clauseColumn.ReactionMix.Designation];
                    if (additionalResultForMix.ResultsForMix.ContainsKey(clauseColumn.MatrixSource.ResultFunctionParameter.Designation))
                    {
                        SourceValueExt v = MakeSourceValueForClauseColumn(clauseColumn, (double)
                                                               additionalResultForMix.ResultsForMix[clauseColumn.MatrixSource.ResultFunctionParameter.Designation], negativeThreasholdValue, positiveThreasholdValue, E_ValueSourceType.Function);
                        v.ValueName = clauseColumn.MatrixSource.ResultFunctionParameter.Designation;

                        sourceValues.Add(clauseColumn.Id, v);
                    }
                }
            }

            /// <summary>
            /// Per-channel parameter, keyed by the column's ChannelName (the field the dispatcher
            /// checks for null) rather than by Channel.Name.
            /// </summary>
            private void FillCalcFunctionParameterForChannel(Dictionary<long, SourceValue> sourceValues,
                ResultInterpretationMatrixClauseColumnDescription clauseColumn, AdditionalResultsContext endResult,
                double? negativeThreasholdValue, double? positiveThreasholdValue)
            {
                if (endResult.AdditionalChannelResults.ContainsKey(clauseColumn.ChannelName))
                {
                    AdditionalResultForChannel additionalResultForChannel = endResult.AdditionalChannelResults[clauseColumn.ChannelName];
                    if (additionalResultForChannel.Results.ContainsKey(clauseColumn.MatrixSource.ResultFunctionParameter.Designation))
                    {
                        SourceValueExt v = MakeSourceValueForClauseColumn(clauseColumn, (double)
                                                               additionalResultForChannel.Results[clauseColumn.MatrixSource.ResultFunctionParameter.Designation], negativeThreasholdValue, positiveThreasholdValue, E_ValueSourceType.Function);
                        v.ValueName = clauseColumn.MatrixSource.ResultFunctionParameter.Designation;

                        sourceValues.Add(clauseColumn.Id, v);
                    }
                }
            }

            /// <summary>
            /// A parameter with neither a point nor a channel dimension is read directly by its
            /// designation.
            /// </summary>
            private void FillSimpleCalcFunctionParameter(Dictionary<long, SourceValue> sourceValues,
                ResultInterpretationMatrixClauseColumnDescription clauseColumn, AdditionalResultsContext endResult,
                double? negativeThreasholdValue, double? positiveThreasholdValue)
            {
                if (endResult.AdditionalResults.ContainsKey(clauseColumn.MatrixSource.ResultFunctionParameter.Designation))
                {
                    SourceValueExt v = MakeSourceValueForClauseColumn(clauseColumn, (double)
                        endResult.AdditionalResults[clauseColumn.MatrixSource.ResultFunctionParameter.Designation], negativeThreasholdValue, positiveThreasholdValue, E_ValueSourceType.Function);
                    v.ValueName = clauseColumn.MatrixSource.ResultFunctionParameter.Designation;

                    sourceValues.Add(clauseColumn.Id, v);
                }
            }

            /// <summary>
            /// Decides where function outputs are read: the sample's own EndResult or the shared
            /// ResultContext.
            /// </summary>
            delegate AdditionalResultsContext GetAdditionalResultsContextDelegate(ResultContext resultContext, EndResult sampleResult);

            /// <summary>
            /// Dispatches on the parameter's dimensions: per point and channel, per point (mix)
            /// only, per channel only, or scalar. Per-point parameters need the column's
            /// ReactionMix, per-point-per-channel ones also need its Channel, and per-channel ones
            /// need its ChannelName; if the needed part is null, no sample gets a value. Example:
            /// IsForEachPoint true and IsForEachChannel false, with a mix set, reads ResultsForMix
            /// for each sample.
            /// </summary>
            private void FillCalcFunctionParameterWhichForEachSample(ResultInterpretationMatrixClauseColumnDescription clauseColumn, double? negativeThreasholdValue, double? positiveThreasholdValue,
                GetAdditionalResultsContextDelegate getAdditionalResultsContextDelegate, long matrixId)
            {
                if (clauseColumn.MatrixSource.ResultFunctionParameter.IsForEachPoint)
                {
                    if (clauseColumn.ReactionMix != null)
                    {
                        if (clauseColumn.MatrixSource.ResultFunctionParameter.IsForEachChannel)
                        {
                            if (clauseColumn.Channel != null)
                            {
                                foreach (SampleCalculation sampleCalculation in samples)
                                {
                                    SampleCalculation s = sampleCalculation;
                                    FillCalcFunctionParameterForMixAndPoint(s.MatrixSourceValues[matrixId], clauseColumn,
                                        getAdditionalResultsContextDelegate.Invoke(parent.ResultContextFromFunction, s.EndResult),
                                        negativeThreasholdValue, positiveThreasholdValue);
                                }
                            }
                        }
                        else
                        {
                            foreach (SampleCalculation sampleCalculation in samples)
                            {
                                SampleCalculation s = sampleCalculation;
                                FillCalcFunctionParameterForMix(s.MatrixSourceValues[matrixId], clauseColumn,
                                    getAdditionalResultsContextDelegate.Invoke(parent.ResultContextFromFunction, s.EndResult),
                                    negativeThreasholdValue, positiveThreasholdValue);
                            }
                        }
                    }
                }
                else
                {
                    if (clauseColumn.MatrixSource.ResultFunctionParameter.IsForEachChannel)
                    {
                        if (clauseColumn.ChannelName != null)
                        {
                            foreach (SampleCalculation sampleCalculation in samples)
                            {
                                SampleCalculation s = sampleCalculation;
                                FillCalcFunctionParameterForChannel(s.MatrixSourceValues[matrixId], clauseColumn,
                                    getAdditionalResultsContextDelegate.Invoke(parent.ResultContextFromFunction, s.EndResult),
                                    negativeThreasholdValue, positiveThreasholdValue);
                            }
                        }
                    }
                    else
                    {
                        foreach (SampleCalculation sampleCalculation in samples)
                        {
                            SampleCalculation s = sampleCalculation;
                            FillSimpleCalcFunctionParameter(s.MatrixSourceValues[matrixId], clauseColumn,
                                getAdditionalResultsContextDelegate.Invoke(parent.ResultContextFromFunction, s.EndResult),
                                negativeThreasholdValue, positiveThreasholdValue);
                        }
                    }
                }
            }

            /// <summary>
            /// Used for parameters computed per sample: each sample reads its own EndResult.
            /// </summary>
            private AdditionalResultsContext GetAdditionalResultsContextForEachSample(ResultContext resultContext, EndResult sampleResult)
            {
                return sampleResult;
            }

            /// <summary>
            /// Used for run-wide parameters: every sample in the group reads the same
            /// ResultContext, so all of them get the same value for the column.
            /// </summary>
            private AdditionalResultsContext GetAdditionalResultsContext(ResultContext resultContext, EndResult sampleResult)
            {
                return resultContext;
            }

            /// <summary>
            /// Maps a number to a category. With both thresholds, a value at or below the negative
            /// one is LessThanNegative, a value below the positive one is the middle band, and
            /// anything else is GreaterThanPositive. For negative 2 and positive 5, 2 gives
            /// LessThanNegative, 3 the middle band and 5 GreaterThanPositive. With only a negative
            /// threshold, anything above it is GreaterThanPositive. With only a positive one, a
            /// value at or above it is GreaterThanPositive and anything else LessThanNegative. With
            /// neither, reading the positive one's Value throws InvalidOperationException, so a
            /// numeric column needs at least one threshold.
            /// </summary>
            private ThreasholdResultValue ConvertValueWithThreasholds(double value, double? negativeThreasholdValue, double? positiveThreasholdValue)
            {
                if (negativeThreasholdValue != null)
                {
                    if (value <= negativeThreasholdValue.Value)
                    {
                        return ThreasholdResultValue.LessThanNegative;
                    }
                    else
                    {
                        if (positiveThreasholdValue != null)
                        {
                            if (value < positiveThreasholdValue.Value)
                            {
                                return ThreasholdResultValue.GreaterThanNegativeLessThanPositive;
                            }
                            else
                            {
                                return ThreasholdResultValue.GreaterThanPositive;
                            }
                        }
                        else
                        {
                            return ThreasholdResultValue.GreaterThanPositive;
                        }
                    }
                }
                else
                {
                    if (value >= positiveThreasholdValue.Value)
                    {
                        return ThreasholdResultValue.GreaterThanPositive;
                    }
                    else
                    {
                        return ThreasholdResultValue.LessThanNegative;
                    }
                }
            }

            /// <summary>
            /// Reads another test's result for the sample by test designation. Digital results go
            /// through the thresholds, and text results are never used as sources. An enumerable
            /// result counts only when its designation is among the test's available values, and it
            /// carries the matching EnumerableValueDescription instead of a number. A result of an
            /// unexpected class is ignored.
            /// </summary>
            private void FillTestResultValue(Dictionary<long, SourceValue> sourceValues,
                ResultInterpretationMatrixClauseColumnDescription clauseColumn, EndResult endResult,
                Dictionary<string, EnumerableValueDescription> enumValues,
                double? negativeThreasholdValue, double? positiveThreasholdValue)
            {
                if (endResult.TestResults.ContainsKey(clauseColumn.MatrixSource.Test.Designation))
                {
                    switch (clauseColumn.MatrixSource.Test.TestType)
                    {
                        case E_ValueType.Digital:
                            DigitalTestResult digitalTestResult =
                                endResult.TestResults[clauseColumn.MatrixSource.Test.Designation] as
                                DigitalTestResult;
                            if (digitalTestResult != null)
                            {
                                // Digital results are compared with the column's thresholds in the
                                // same way as device values.
                                SourceValueExt v = MakeSourceValueForClauseColumn(clauseColumn, digitalTestResult.Result, negativeThreasholdValue, positiveThreasholdValue, E_ValueSourceType.Test);
                                v.ValueName = clauseColumn.MatrixSource.Test.Designation;

                                sourceValues.Add(clauseColumn.Id, v);
                            }
                            break;
                        case E_ValueType.Text:
                            break;
                        case E_ValueType.Enumerable:
                            if (enumValues != null)
                            {
                                EnumTestResult enumTestResult =
                                    endResult.TestResults[clauseColumn.MatrixSource.Test.Designation] as
                                    EnumTestResult;
                                if (enumTestResult != null)
                                {
                                    if (enumValues.ContainsKey(enumTestResult.Result))
                                    {
                                        // No number is passed, so no threshold conversion happens
                                        // and Value stays unset.
                                        SourceValueExt v = MakeSourceValueForClauseColumn(clauseColumn, null, null, null, E_ValueSourceType.Test);
                                        v.ValueName = clauseColumn.MatrixSource.Test.Designation;
                                        v.EnumerableValue = enumValues[enumTestResult.Result];

                                        sourceValues.Add(clauseColumn.Id, v);
                                    }
                                }
                            }
                            break;
                    }                    
                }
            }

            /// <summary>
            /// Looks up the record for the sample's source values. With a record, its result values
            /// for this sample's reagent are copied into the EndResult. Without one, each result
            /// column for the reagent that names an auto-fill function computes a value instead.
            /// Digital result columns are ignored on both paths. A missing test result is created,
            /// and an existing one of another class is left untouched.
            /// </summary>
            private void FillEndResult(SampleCalculation sampleCalculation, MatrixCalculation matrixCalculation)
            {
                ResultInterpretationMatrixRecordDescription record = matrixCalculation.FindRecord(sampleCalculation.MatrixSourceValues[matrixCalculation.Matrix.Id]);
                if (record != null)
                {
                    foreach (ResultInterpretationMatrixResultValueDescription resultValue in record.RecordResultValues)
                    {
                        if (resultValue.MatrixResultColumn.Reagent == sampleCalculation.Reagent)
                        {
                            switch (resultValue.MatrixResultColumn.Test.TestType)
                            {
                                case E_ValueType.Digital:
                                    break;
                                case E_ValueType.Text:
                                    StringTestResult stringTestResult;
                                    if (sampleCalculation.EndResult.TestResults.ContainsKey(resultValue.MatrixResultColumn.Test.Designation))
                                    {
                                        stringTestResult = sampleCalculation.EndResult.TestResults[resultValue.MatrixResultColumn.Test.Designation] as StringTestResult;
                                    }
                                    else
                                    {
                                        stringTestResult = new StringTestResult();
                                        sampleCalculation.EndResult.TestResults.Add(resultValue.MatrixResultColumn.Test.Designation, stringTestResult);
                                    }
                                    if (stringTestResult != null)
                                    {
                                        // The record's error flag, comments and values overwrite
                                        // earlier ones, including those from the result function
                                        // or from an earlier run of this matrix.
                                        stringTestResult.IsError = resultValue.IsError;
                                        stringTestResult.ErrorMessage1 = resultValue.ErrorComment1;
                                        stringTestResult.ErrorMessage2 = resultValue.ErrorComment2;
                                        stringTestResult.Result1 = resultValue.TestValue1;
                                        stringTestResult.Result2 = resultValue.TestValue2;
                                    }
                                    break;
                                case E_ValueType.Enumerable:
                                    EnumTestResult enumTestResult;
                                    if (sampleCalculation.EndResult.TestResults.ContainsKey(resultValue.MatrixResultColumn.Test.Designation))
                                    {
                                        enumTestResult = sampleCalculation.EndResult.TestResults[resultValue.MatrixResultColumn.Test.Designation] as EnumTestResult;
                                    }
                                    else
                                    {
                                        enumTestResult = new EnumTestResult();
                                        sampleCalculation.EndResult.TestResults.Add(resultValue.MatrixResultColumn.Test.Designation, enumTestResult);
                                    }
                                    if (enumTestResult != null)
                                    {
                                        enumTestResult.IsError = resultValue.IsError;
                                        enumTestResult.ErrorMessage1 = resultValue.ErrorComment1;
                                        enumTestResult.ErrorMessage2 = resultValue.ErrorComment2;
                                        enumTestResult.Result = resultValue.AvailableValue.Designation;
                                    }
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    foreach (ResultInterpretationMatrixResultColumnDescription resultColumn in matrixCalculation.Matrix.ResultColumns)
                    {
                        if (resultColumn.Reagent == sampleCalculation.Reagent)
                        {
                            if (resultColumn.IdMatrixAutoFill != null)
                            {
                                // Throws UnknownException if the id cannot be resolved. The first
                                // call for an id also builds its value maps.
                                IMatrixAutoFill matrixAutoFillFunction = parent.GetMatrixAutoFillFunction(resultColumn.IdMatrixAutoFill.Value);
                                List<SourceValue> sources = new List<SourceValue>();
                                // Every source value of this matrix is passed to the function in
                                // dictionary order. Enum sources first get this function's code
                                // for their enumerable value, or null when it has none. EnumValue
                                // is overwritten on the shared source object, so each result
                                // column sees the codes of its own function.
                                foreach (SourceValueExt sourceValue in sampleCalculation.MatrixSourceValues[matrixCalculation.Matrix.Id].Values)
                                {
                                    sources.Add(sourceValue);
                                    if (sourceValue.EnumerableValue != null) sourceValue.EnumValue = parent.GetMatrixAutoFillFunctionValueCode(resultColumn.IdMatrixAutoFill.Value, sourceValue.EnumerableValue.Id);
                                }
                                // A null result leaves the test untouched.
                                ResultValue resultValue = matrixAutoFillFunction.MakeValue(sources, resultColumn.Test.Id);
                                if (resultValue != null)
                                {
                                    switch (resultColumn.Test.TestType)
                                    {
                                        case E_ValueType.Digital:
                                            break;
                                        case E_ValueType.Text:
                                            StringTestResult stringTestResult;
                                            if (sampleCalculation.EndResult.TestResults.ContainsKey(resultColumn.Test.Designation))
                                            {
                                                stringTestResult = sampleCalculation.EndResult.TestResults[resultColumn.Test.Designation] as StringTestResult;
                                            }
                                            else
                                            {
                                                stringTestResult = new StringTestResult();
                                                sampleCalculation.EndResult.TestResults.Add(resultColumn.Test.Designation, stringTestResult);
                                            }
                                            if (stringTestResult != null)
                                            {
                                                // Any result type other than Correct marks the test
                                                // as erroneous.
                                                stringTestResult.IsError = resultValue.ResultType != E_ResultCorrectnessType.Correct;
                                                stringTestResult.ErrorMessage1 = resultValue.ErrorComment1;
                                                stringTestResult.ErrorMessage2 = resultValue.ErrorComment2;
                                                stringTestResult.Result1 = resultValue.Value1;
                                                stringTestResult.Result2 = resultValue.Value2;
                                            }
                                            break;
                                        case E_ValueType.Enumerable:
                                            EnumTestResult enumTestResult;
                                            if (sampleCalculation.EndResult.TestResults.ContainsKey(resultColumn.Test.Designation))
                                            {
                                                enumTestResult = sampleCalculation.EndResult.TestResults[resultColumn.Test.Designation] as EnumTestResult;
                                            }
                                            else
                                            {
                                                enumTestResult = new EnumTestResult();
                                                sampleCalculation.EndResult.TestResults.Add(resultColumn.Test.Designation, enumTestResult);
                                            }
                                            if (enumTestResult != null)
                                            {
                                                enumTestResult.IsError = resultValue.ResultType != E_ResultCorrectnessType.Correct;
                                                enumTestResult.ErrorMessage1 = resultValue.ErrorComment1;
                                                enumTestResult.ErrorMessage2 = resultValue.ErrorComment2;
                                                // The function returns a value code in Value1, which
                                                // is mapped back to an enumerable value of the same
                                                // function. An unknown code leaves Result as it was.
                                                EnumerableValueDescription enummRes = parent.GetEnum(resultColumn.IdMatrixAutoFill.Value, resultValue.Value1);
                                                if (enummRes != null) enumTestResult.Result = enummRes.Designation;
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Fills each sample's source values for this matrix column by column, then looks up a
            /// record for every sample. Filling happens once per matrix in this group, but the
            /// end-result step runs on every call. A matrix reached both as a dependency and from
            /// Calculate therefore writes its results twice.
            /// </summary>
            private void CalculateMatrix(MatrixCalculation matrixCalculation)
            {
                if (!filledMatrixIds.Contains(matrixCalculation.Matrix.Id))
                {
                    foreach (SampleCalculation sampleCalculation in samples)
                    {
                        // Each sample gets one dictionary per matrix id. Add would throw if the
                        // matrix were filled a second time, which filledMatrixIds prevents.
                        sampleCalculation.MatrixSourceValues.Add(matrixCalculation.Matrix.Id, new Dictionary<long, SourceValue>());
                    }
                    double? negativeThreasholdValue = null;
                    double? positiveThreasholdValue = null;
                    foreach (ResultInterpretationMatrixClauseColumnDescription clauseColumn in matrixCalculation.Matrix.ClauseColumns)
                    {
                        // Thresholds are resolved again for each column, so a column without
                        // thresholds gets null on both sides rather than the previous column's
                        // values.
                        positiveThreasholdValue = GetThreasholdValue(clauseColumn.PositiveThreasholdValue);
                        negativeThreasholdValue = GetThreasholdValue(clauseColumn.NegativeThreasholdValue);
                        // The first non-null source kind wins: device value, then function
                        // parameter, then test. A column with none of them gets no source value,
                        // so FindRecord returns null for every sample.
                        if (clauseColumn.MatrixSource.DeviceValue != null)
                        {
                            int i = 0;
                            foreach (SampleCalculation sampleCalculation in samples)
                            {
                                FillDeviceValue(sampleCalculation.MatrixSourceValues[matrixCalculation.Matrix.Id], clauseColumn, sampleCalculation.MeasureContext, negativeThreasholdValue, positiveThreasholdValue);
                                i++;
                            }
                        }
                        else if (clauseColumn.MatrixSource.ResultFunctionParameter != null)
                        {
                            if (parent.ResultContextFromFunction != null)
                            {
                                // IsForEachSample decides whether each sample reads its own
                                // EndResult or all samples read the shared result context.
                                if (clauseColumn.MatrixSource.ResultFunctionParameter.IsForEachSample)
                                {
                                    FillCalcFunctionParameterWhichForEachSample(clauseColumn, negativeThreasholdValue, positiveThreasholdValue,
                                        GetAdditionalResultsContextForEachSample, matrixCalculation.Matrix.Id);
                                }
                                else
                                {
                                    FillCalcFunctionParameterWhichForEachSample(clauseColumn, negativeThreasholdValue, positiveThreasholdValue,
                                        GetAdditionalResultsContext, matrixCalculation.Matrix.Id);
                                }
                            }
                        }
                        else if (clauseColumn.MatrixSource.Test != null)
                        {
                            // Tests produced by the result calculation function are already
                            // present and need no matrix run.
                            if (!calculatedTestIds.Contains(clauseColumn.MatrixSource.Test.Id))
                            {
                                if (matrixCalculations.ContainsKey(clauseColumn.MatrixSource.Test.Id))
                                {
                                    // A test-sourced column whose test is produced by another
                                    // matrix in this group runs that matrix first. Matrix
                                    // dependencies must not form a cycle: filledMatrixIds is
                                    // marked only after all columns are processed, so a cycle
                                    // recurses until the stack overflows.
                                    CalculateMatrix(matrixCalculations[clauseColumn.MatrixSource.Test.Id]);
                                }
                            }
                            // Tests of the result calculation function and tests a matrix of this
                            // group has just calculated are read as sources.
                            if (calculatedTestIds.Contains(clauseColumn.MatrixSource.Test.Id) || matrixCalculations.ContainsKey(clauseColumn.MatrixSource.Test.Id))
                            {
                                // Available values are indexed by designation for
                                // FillTestResultValue, and a repeated designation makes Add throw.
                                // The map is built once per column and shared by all samples.
                                Dictionary<string, EnumerableValueDescription> enumValues = null;
                                if (clauseColumn.MatrixSource.Test.TestType == E_ValueType.Enumerable)
                                {
                                    enumValues = new Dictionary<string, EnumerableValueDescription>();
                                    foreach (EnumerableValueDescription enumValue in clauseColumn.MatrixSource.Test.AvailableValues)
                                    {
                                        enumValues.Add(enumValue.Designation, enumValue);
                                    }
                                }
                                foreach (SampleCalculation sampleCalculation in samples)
                                {
                                    FillTestResultValue(sampleCalculation.MatrixSourceValues[matrixCalculation.Matrix.Id],
                                        clauseColumn, sampleCalculation.EndResult, enumValues,
                                        negativeThreasholdValue, positiveThreasholdValue);
                                }
                            }
                        }
                    }
                    // Marked only after all columns, so that a later call skips refilling. The mark
                    // belongs to this group, since one MatrixCalculation may serve several groups.
                    filledMatrixIds.Add(matrixCalculation.Matrix.Id);
                }
                foreach (SampleCalculation sampleCalculation in samples)
                {
                    FillEndResult(sampleCalculation, matrixCalculation);
                }
            }

            /// <summary>
            /// Samples in insertion order; every per-sample loop in this class walks them in this
            /// order.
            /// </summary>
            List<SampleCalculation> samples = new List<SampleCalculation>();
            Dictionary<long, MatrixCalculation> matrixCalculations = new Dictionary<long, MatrixCalculation>();
            /// <summary>
            /// Ids of tests produced by the result calculation function, collected once in the
            /// constructor.
            /// </summary>
            Set<long> calculatedTestIds = new Set<long>();
            /// <summary>
            /// Ids of matrixes whose source values are already filled for this group's samples.
            /// </summary>
            Set<long> filledMatrixIds = new Set<long>();
            Calculation parent;
        }

        /// <summary>
        /// Holds one matrix and a tree of its records keyed by clause values. The tree is built
        /// once and shared by every group the matrix is registered in.
        /// </summary>
        class MatrixCalculation
        {
            /// <summary>
            /// Each record becomes a path from the root, one level per clause value in record
            /// order. The designation of an available value is used when present, otherwise the
            /// literal clause value; a clause value with neither ends the path early. Records with
            /// the same path share a node, and the last one wins. Example: clauses A,B and then A,C
            /// give root→A→B and root→A→C.
            /// </summary>
            public MatrixCalculation(ResultInterpretationMatrixDescription matrix)
            {
                this.matrix = matrix;
                rootNode = new MatrixRecordNode(null);
                foreach (ResultInterpretationMatrixRecordDescription record in matrix.Records)
                {
                    MatrixRecordNode node = rootNode;
                    foreach (ResultInterpretationMatrixClauseValueDescription clauseValue in record.RecordClauseValues)
                    {
                        if (clauseValue.AvailableValue != null)
                        {
                            node = node.AddChildNode(clauseValue.AvailableValue.Designation);
                        }
                        else if (clauseValue.ClauseValue != null)
                        {
                            node = node.AddChildNode(clauseValue.ClauseValue);
                        }
                        else
                        {
                            break;
                        }
                    }
                    node.Record = record;
                }
            }

            /// <summary>
            /// Walks one level per clause column in the matrix's column order, so record clause
            /// values must be in the same order as the columns. A column without a source value, or
            /// a value with no matching child, gives null. A record is found only at a depth equal
            /// to the column count, so one whose path ended early is not reached. Matching compares
            /// each value's KeyValue with the stored strings.
            /// </summary>
            public ResultInterpretationMatrixRecordDescription FindRecord(Dictionary<long, SourceValue> sourceValues)
            {
                MatrixRecordNode node = rootNode;
                foreach (ResultInterpretationMatrixClauseColumnDescription clauseColumn in matrix.ClauseColumns)
                {
                    if (node != null)
                    {
                        if (sourceValues.ContainsKey(clauseColumn.Id))
                        {
                            node = node.GetChildNode(sourceValues[clauseColumn.Id] as SourceValueExt);
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                if (node != null) return node.Record;
                return null;
            }

            public ResultInterpretationMatrixDescription Matrix
            {
                get { return matrix; }
            }

            ResultInterpretationMatrixDescription matrix;
            MatrixRecordNode rootNode;
        }

        /// <summary>
        /// Binds one measurement to the EndResult that receives its matrix results and to its
        /// reagent, which is null for biomaterial samples.
        /// </summary>
        class SampleCalculation
        {
            public SampleCalculation(MeasureContext sample, EndResult endResult, ReagentDescription reagent)
            {
                measureContext = sample;
                this.endResult = endResult;
                this.reagent = reagent;
            }
            public MeasureContext MeasureContext
            {
                get { return measureContext; }
            }
            public EndResult EndResult
            {
                get { return endResult; }
            }
            public ReagentDescription Reagent
            {
                get { return reagent; }
            }
            /// <summary>
            /// Source values keyed by matrix id, then by clause column id. The inner dictionary
            /// exists only once CalculateMatrix starts filling that matrix for this sample's group.
            /// </summary>
            public Dictionary<long, Dictionary<long, SourceValue>> MatrixSourceValues
            {
                get { return matrixSourceValues; }
            }
            Dictionary<long, Dictionary<long, SourceValue>> matrixSourceValues = new Dictionary<long, Dictionary<long, SourceValue>>();
            MeasureContext measureContext;
            EndResult endResult;
            ReagentDescription reagent;
        }

        /// <summary>
        /// Node of the record tree, with children keyed by clause value string. Record is set on
        /// the node where a record's path ends and stays null on inner nodes that end no record.
        /// </summary>
        class MatrixRecordNode
        {
            public MatrixRecordNode(string nodeValue)
            {
                this.nodeValue = nodeValue;
            }

            public string NodeValue
            {
                get { return nodeValue; }
            }

            public Dictionary<string, MatrixRecordNode> ChildNodes
            {
                get { return childNodes; }
            }

            public ResultInterpretationMatrixRecordDescription Record
            {
                get { return record; }
                set { record = value; }
            }

            /// <summary>
            /// Returns the existing child for a repeated value, so records with a common prefix
            /// share nodes.
            /// </summary>
            public MatrixRecordNode AddChildNode(string childNodeValue)
            {
                if (childNodes.ContainsKey(childNodeValue)) return childNodes[childNodeValue];
                MatrixRecordNode node = new MatrixRecordNode(childNodeValue);
                childNodes.Add(childNodeValue, node);
                return node;
            }

            /// <summary>
            /// Exact string match on KeyValue; null when no record continues with this value.
            /// </summary>
            public MatrixRecordNode GetChildNode(SourceValueExt childNodeValue)
            {
                if (childNodes.ContainsKey(childNodeValue.KeyValue)) return childNodes[childNodeValue.KeyValue];
                return null;
            }

            string nodeValue;
            Dictionary<string, MatrixRecordNode> childNodes = new Dictionary<string, MatrixRecordNode>();
            ResultInterpretationMatrixRecordDescription record;
        }
    }
}
