using System.ComponentModel;

namespace MethodicDescriptionLib
{
	/// <summary>
	/// Статус метода
	/// </summary>
	[TypeConverter(typeof(E_MethodicStatusTypeConverter))]
	public enum E_MethodicStatus
	{
		/// <summary>
		/// Черновик
		/// </summary>
		Draft,
		/// <summary>
		/// Готова
		 /// </summary>
		Complete,
		/// <summary>
		/// На публикации
		/// </summary>
		AtPublication,
		/// <summary>
		/// На рассмотрении
		/// </summary>
		Analysing,
		/// <summary>
		/// Публиковать
		/// </summary>
		Publicate,
		/// <summary>
		/// На доработку
		/// </summary>
		Repair,
		/// <summary>
		/// Опубликована
		/// </summary>
		Publicated,
		/// <summary>
		/// Архив
		/// </summary>
		Archive
	}
}
