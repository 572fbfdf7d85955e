using System.Collections;
using System.Collections.Generic;
using ExprParser;
using MiscData;

namespace StmParser
{
	//Интерфейс с функцией получения данных для сериализации
	public interface IFileRefStm
	{
		#region Методы/Methods
		
		//Интерфейс с функцией получения данных для сериализации
		IEnumerable<StmBlockRef> GetRefs();
		#endregion
	}
	
	// Варианты доступа к переменой для проверки контекстов
	public enum VarAccessT
	{
		/// <summary>
		/// Variable is present in the context but neither read nor assigned there.
		/// </summary>
		none,//Без явного использования
		
		read_only,//Только для чтения
		
		/// <summary>
		/// Variable is assigned exactly once in the context.
		/// </summary>
		init_only,//Единственная инициализация
	}
}
