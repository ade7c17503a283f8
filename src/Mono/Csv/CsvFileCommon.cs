/*
 * Keeps Quote and Delimiter inside SpecialChars itself, so CsvWriter's quoting test always matches
 * the current quote and delimiter characters.
 */
namespace Mono.Csv
{
	public abstract class CsvFileCommon
	{
		private const int DelimiterIndex = 0;
		private const int QuoteIndex = 1;

		protected char[] SpecialChars = new char[4] { ',', '"', '\r', '\n' };

		public char Quote
		{
			set { SpecialChars[QuoteIndex] = value; }

			get { return SpecialChars[QuoteIndex]; }
		}

		public char Delimiter
		{
			set { SpecialChars[DelimiterIndex] = value; }

			get { return SpecialChars[DelimiterIndex]; }
		}

		protected CsvFileCommon() { }
	}
}
