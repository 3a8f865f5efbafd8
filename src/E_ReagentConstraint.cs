using MethodicDescriptionLib.Attributes;
using System.ComponentModel;

namespace MethodicDescriptionLib
{
	/// <summary>
	/// Тип обязательности заполнения реагента в тесте
	/// </summary>
	[TypeConverter(typeof(E_ReagentConstraintTypeConverter))]
	public enum E_ReagentConstraint
	{
		/// <summary>
		/// Необходим всегда
		/// </summary>
		Required,
		/// <summary>
		/// Условно необходим
		/// </summary>
		[ConstraintConditions(Condition = "Новым методом не дифференцируются калибраторы с условной обязательностью заполнения")]
		ConditionnalyRequired,
		/// <summary>
		/// Не необходим
		/// </summary>
		NotRequired
	}
}
