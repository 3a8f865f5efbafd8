using System;
using System.Collections.Generic;
using Utilities.SpecialCollections;

namespace MethodicDescriptionLib
{
	/// <summary>
	/// Класс для работы с ограничениями реагентов по обязательности заполнения
	/// </summary>
	public static class ReagentConstraint
	{
		/// <summary>
		/// Список всех возможных  типов обязательности заполнения
		/// </summary>
		public static Array AllConstraints
		{
			get { return Enum.GetValues(typeof(E_ReagentConstraint)); }
		}

		/// <summary>
		/// Список типов обязательности заполнения, допустимых для контролей теста мультипараметрического теста
		 /// </summary>
		public static List<E_ReagentConstraint> ControlConstraints
		{
			// A new list is built on every read, so callers may change the result without
			// affecting later reads.
			get { return new List<E_ReagentConstraint> { E_ReagentConstraint.Required, E_ReagentConstraint.NotRequired }; }
		}

		/// <summary>
		/// Список типов обязательности заполнения, допустимых для калибраторов теста мультипараметрического теста
		 /// </summary>
		public static List<E_ReagentConstraint> CalibratorConstraints
		{
			// Calibrators may not be NotRequired, and controls may not be ConditionnalyRequired.
			get { return new List<E_ReagentConstraint> { E_ReagentConstraint.Required, E_ReagentConstraint.ConditionnalyRequired }; }
		}

		
	}

}
