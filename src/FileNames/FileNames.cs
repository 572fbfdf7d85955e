using System;
using System.IO;

namespace FileNames
{
	// Пути к файлам программы
	public static class FileNames
	{
		// Папка локализации рядом с программой
		public static string LangDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lang");
	}
}
