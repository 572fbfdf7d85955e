using System.Collections.Generic;

namespace MiscData
{
	// Вспомогательные функции для данных
	public static class MiscData
	{
		// Копия словаря
		public static Dictionary<T1, T2> ToDictionary<T1, T2>(Dictionary<T1, T2> d)
		{
			return new Dictionary<T1, T2>(d);
		}
	}
}
