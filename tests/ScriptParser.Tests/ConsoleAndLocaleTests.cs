/*
 * Redirects Console and swaps LangDir. Both are process-wide, so the tests sit together in one
 * class, and each one restores LangDir in a finally block.
 */
using System;
using System.IO;
using Xunit;

using LocaleData;
using PABCSystem;
using Parser = StmParser_implementation______.StmParser_implementation______;

namespace ScriptParser.Tests
{
	// Консольный ввод-вывод и локализация: общие Console и LangDir, поэтому в одном классе
	public class ConsoleAndLocaleTests
	{
		static StringWriter Redirect(string input)
		{
			Console.SetIn(new StringReader(input));
			var output = new StringWriter();
			Console.SetOut(output);
			return output;
		}
		
		[Fact]
		public void ConsoleReadsWordsLinesAndSymbols()
		{
			// Trace: 42 and -2.5 are read as words, and readln discards the empty remainder of the
			// first line. The char read then takes the space, read_symbol takes 'x', and the
			// string read takes " rest of line".
			var output = Redirect("  42 -2.5\n x rest of line\nnext");
			IOSystem io = PABCSystem.PABCSystem.CurrentIOSystem;
			int i = 0;
			double d = 0;
			char c = ' ';
			string s = null;
			io.read(ref i);
			io.read(ref d);
			io.readln();
			Assert.Equal(' ', (char)io.peek());
			io.read(ref c);
			Assert.Equal('x', io.read_symbol());
			io.read(ref s);
			PABCSystem.PABCSystem.Writeln(i);
			Assert.Equal((42, -2.5, ' ', " rest of line"), (i, d, c, s));
			Assert.Equal("42" + Environment.NewLine, output.ToString());
		}
		
		[Fact]
		public void LocaleLoadsLanguagesAndKeys()
		{
			var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			// A line without '=' sets the language. Keys and values are trimmed, and the blank
			// line is skipped.
			File.WriteAllText(Path.Combine(dir, "#Test"), "EN\n err = Error \n\nRU\nerr=Ошибка\n");
			var old = FileNames.FileNames.LangDir;
			FileNames.FileNames.LangDir = dir;
			try
			{
				LocaleData.LocaleData.LoadLocale("#Test");
			}
			finally
			{
				FileNames.FileNames.LangDir = old;
				Directory.Delete(dir, true);
			}
			// Assertions run after cleanup, since Locale stays in memory after the file is
			// deleted.
			Assert.Equal("Error", LocaleData.LocaleData.Locale[("EN", "err")]);
			Assert.Equal("Ошибка", LocaleData.LocaleData.Locale[("RU", "err")]);
		}
		
		[Fact]
		public void ParsingLocaleLoadsOrReportsAndWaits()
		{
			// With the default folder, the locale loads without writing anything.
			var output = Redirect("");
			Parser.LoadParsingLocale();
			Assert.Equal("", output.ToString());
			
			output = Redirect("any\nafter");
			var old = FileNames.FileNames.LangDir;
			// A folder that does not exist makes loading fail. The test expects exception text in
			// the output and 'a' as the next input character.
			FileNames.FileNames.LangDir = Path.Combine(old, "missing");
			try
			{
				Parser.LoadParsingLocale();
			}
			finally
			{
				FileNames.FileNames.LangDir = old;
			}
			Assert.Contains("Exception", output.ToString());
			Assert.Equal('a', (char)PABCSystem.PABCSystem.CurrentIOSystem.peek());
		}
	}
}
