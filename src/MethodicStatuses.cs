/*
 * Holds two fixed sets of method statuses, one offered to developers and one to publicators. Both
 * are built once in the static constructor and exposed through read-only properties.
 */
using Utilities.SpecialCollections;
using Wintellect.PowerCollections;

namespace MethodicDescriptionLib
{
	/// <summary>
	/// Статус метода
	/// </summary>
	public static class MethodicStatuses
	{
		private static Set<E_MethodicStatus> methodicStatusesForDeveloper;
		
		/// <summary>
		/// Список статусов, доступных для разработчика (методиста)
		 /// </summary>
		public static  Set<E_MethodicStatus> MethodicStatusesForDeveloper
		{
			// The same instance is returned on every call, so items a caller adds are seen by
			// every other user.
			get { return methodicStatusesForDeveloper; }
		}

		private static Set<E_MethodicStatus> methodicStatusesForPublicator;
		/// <summary>
		/// Список статусов, доступных для публикатора
		 /// </summary>
		public static Set<E_MethodicStatus> MethodicStatusesForPublicator
		{
			get { return methodicStatusesForPublicator; }
		}

		static MethodicStatuses()
		{
			methodicStatusesForDeveloper = new Set<E_MethodicStatus> { E_MethodicStatus.Draft, E_MethodicStatus.Complete, E_MethodicStatus.AtPublication, E_MethodicStatus.Repair };
			// Together the two sets cover all eight statuses, and Repair is the only status that
			// appears in both.
			methodicStatusesForPublicator = new Set<E_MethodicStatus> { E_MethodicStatus.Analysing, E_MethodicStatus.Publicate, E_MethodicStatus.Repair, E_MethodicStatus.Publicated, E_MethodicStatus.Archive };
		}
	}
}
