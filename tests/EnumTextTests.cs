/*
 * Checks the enum type converters that TypeDescriptor.GetConverter finds for the methodic enums.
 * Each converter turns a member into its Russian display text and parses both the member name and
 * that text back. For an unknown string, the five converters reached through TypeDescriptor are
 * expected to give a default member, while EnumTypeConverter used directly throws. The static
 * lists of statuses per role and of constraints per reagent kind are checked as well.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MethodicDescriptionLib.Enums;
using Xunit;

namespace MethodicDescriptionLib.Tests
{
	public class EnumTextTests
	{
		static TypeConverter Converter<T>()
		{
			// GetConverter returns the converter declared by the type's TypeConverterAttribute,
			// falling back to the standard EnumConverter. That is what lets these assertions
			// exercise the library's own texts.
			return TypeDescriptor.GetConverter(typeof(T));
		}

		[Fact]
		public void Converters_ShowTheTextsAndParseThemAndMemberNames()
		{
			Assert.Equal("На рассмотрении", Converter<E_MethodicStatus>().ConvertToString(E_MethodicStatus.Analysing));
			// Two different enums must share the same display text for Analysing.
			Assert.Equal("На рассмотрении", Converter<PublicatorMethodicStatus>().ConvertToString(PublicatorMethodicStatus.Analysing));
			// ConvertFrom accepts the C# member name as well as the display text.
			Assert.Equal(E_MethodicStatus.Publicated, Converter<E_MethodicStatus>().ConvertFrom("Publicated"));
			Assert.Equal("Выбор реагента не необходим", Converter<E_ReagentConstraint>().ConvertToString(E_ReagentConstraint.NotRequired));
			Assert.Equal(E_ReagentConstraint.ConditionnalyRequired, Converter<E_ReagentConstraint>().ConvertFrom("ConditionnalyRequired"));
			Assert.Equal("Калибратор", Converter<E_ReagentType>().ConvertToString(E_ReagentType.Calibrator));
			Assert.Equal("Серия реагентов", Converter<E_GraphSourceType>().ConvertToString(E_GraphSourceType.SerieValues));
			Assert.Equal("Ломаная линия", Converter<E_GraphComponentType>().ConvertToString(E_GraphComponentType.Polygone));
			Assert.Equal(E_GraphComponentType.Points, Converter<E_GraphComponentType>().ConvertFrom("Points"));
			// EnumTypeConverter is created directly here rather than found through TypeDescriptor.
			Assert.Equal(E_BiomaterialSystemType.Other, new EnumTypeConverter<E_BiomaterialSystemType>().ConvertFrom("Other"));
			Assert.Equal(E_MethodicStatus.Publicated, Converter<E_MethodicStatus>().ConvertFrom("Опубликована"));
			Assert.Equal(E_ReagentConstraint.NotRequired, Converter<E_ReagentConstraint>().ConvertFrom("Выбор реагента не необходим"));
			Assert.Equal(E_ReagentType.Calibrator, Converter<E_ReagentType>().ConvertFrom("Калибратор"));
			Assert.Equal(E_GraphSourceType.SerieValues, Converter<E_GraphSourceType>().ConvertFrom("Серия реагентов"));
			Assert.Equal(E_GraphComponentType.Polygone, Converter<E_GraphComponentType>().ConvertFrom("Ломаная линия"));
		}

		[Fact]
		public void Converters_GiveTheFirstMemberForUnknownStringsAndEnumTypeConverterThrows()
		{
			// An unrecognized string is expected to give a fixed member of each enum rather than
			// an exception.
			Assert.Equal(E_MethodicStatus.Draft, Converter<E_MethodicStatus>().ConvertFrom("unknown"));
			Assert.Equal(E_ReagentConstraint.Required, Converter<E_ReagentConstraint>().ConvertFrom("unknown"));
			Assert.Equal(E_ReagentType.Control, Converter<E_ReagentType>().ConvertFrom("unknown"));
			Assert.Equal(E_GraphSourceType.Device, Converter<E_GraphSourceType>().ConvertFrom("unknown"));
			// Point and Points are two separate members: "Points" parses to Points above, while an
			// unknown string gives Point.
			Assert.Equal(E_GraphComponentType.Point, Converter<E_GraphComponentType>().ConvertFrom("unknown"));
			// EnumTypeConverter differs from the five converters above: it throws
			// ArgumentException for the same input.
			Assert.Throws<ArgumentException>(() => new EnumTypeConverter<E_BiomaterialSystemType>().ConvertFrom("unknown"));
		}

		[Fact]
		public void Lists_OfferTheStatusesOfEachRoleAndTheConstraintsOfControlsAndCalibrators()
		{
			// The developer list includes AtPublication but not Publicated; the publicator list
			// includes Publicated but not Draft.
			Assert.True(MethodicStatuses.MethodicStatusesForDeveloper.Contains(E_MethodicStatus.AtPublication));
			Assert.False(MethodicStatuses.MethodicStatusesForDeveloper.Contains(E_MethodicStatus.Publicated));
			Assert.True(MethodicStatuses.MethodicStatusesForPublicator.Contains(E_MethodicStatus.Publicated));
			Assert.False(MethodicStatuses.MethodicStatusesForPublicator.Contains(E_MethodicStatus.Draft));
			// Repair is the one status asserted to be in both roles' lists.
			Assert.True(MethodicStatuses.MethodicStatusesForDeveloper.Contains(E_MethodicStatus.Repair) && MethodicStatuses.MethodicStatusesForPublicator.Contains(E_MethodicStatus.Repair));
			// Assert.Equal compares the lists element by element, so the order of the constraints
			// is checked along with their contents.
			Assert.Equal(new List<E_ReagentConstraint> { E_ReagentConstraint.Required, E_ReagentConstraint.NotRequired }, ReagentConstraint.ControlConstraints);
			Assert.Equal(new List<E_ReagentConstraint> { E_ReagentConstraint.Required, E_ReagentConstraint.ConditionnalyRequired }, ReagentConstraint.CalibratorConstraints);
		}
	}
}
