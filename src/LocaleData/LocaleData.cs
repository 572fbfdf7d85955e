using System.Collections.Generic;
using System.IO;

namespace LocaleData
{
	// Тексты локализации
	public static class LocaleData
	{
		// Переводы по языку и ключу
		public static Dictionary<(string, string), string> Locale = new Dictionary<(string, string), string>();
		
		// Загрузка файла локализации: строка без "=" задаёт язык, строки "ключ=значение" - его переводы
		public static void LoadLocale(string htg)
		{
			string lang = null;
			foreach (var line in File.ReadAllLines(Path.Combine(FileNames.FileNames.LangDir, htg)))
			{
				if (line.Trim() == "") continue;
				int ind = line.IndexOf('=');
				if (ind == -1)
					lang = line.Trim();
				else
					Locale[(lang, line.Substring(0, ind).Trim())] = line.Substring(ind + 1).Trim();
			}
		}
	}
}
