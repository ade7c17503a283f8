/*
 * Writes rows of strings as delimited text, one line per WriteRow call, each ending in CRLF. A
 * field containing the delimiter, the quote, CR or LF is wrapped in quotes with its inner quotes
 * doubled; other fields are written unchanged. WriteAll and the static WriteFile just loop over
 * WriteRow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class CsvWriter : Mono.Csv.CsvFileCommon, IDisposable
{
    private StreamWriter writer;
    private string oneQuote;
    private string twoQuotes;
    private string quotedFormat;

    public CsvWriter(StreamWriter writer)
    {
        this.writer = writer;
    }

    public void Dispose()
    {
        this.writer.Dispose();
    }

    public static void WriteFile( List<List<string>> rows, string path, Encoding encoding)
    {
        // false overwrites any existing file; disposing the writer at the end of the using block
        // flushes the buffered text.
        using (var streamWriter = new StreamWriter(path, false, encoding))
        {
            var csvFileWriter = new CsvWriter(streamWriter);
            foreach (List<string> current in rows)
            {
                csvFileWriter.WriteRow(current);
            }
        }
    }

    public CsvWriter(string path)
    {
        this.writer = new StreamWriter(path);
    }

    public void WriteAll( List<List<string>> rows)
    {
        foreach (List<string> current in rows)
        {
            this.WriteRow(current);
        }
    }

    public CsvWriter(Stream stream)
    {
        this.writer = new StreamWriter(stream);
    }

    public void WriteRow( List<string> columns)
    {
        if (columns == null)
        {
            throw new ArgumentNullException("columns");
        }

        // The quote strings are rebuilt whenever Quote has changed since the last row; with a
        // quote of " quotedFormat becomes "{0}", so a"b is written as "a""b".
        if (this.oneQuote == null || this.oneQuote[0] != this.Quote)
        {
            this.oneQuote = string.Format("{0}", this.Quote);
            this.twoQuotes = string.Format("{0}{0}", this.Quote);
            this.quotedFormat = string.Format("{0}{{0}}{0}", this.Quote);
        }
        for (int i = 0; i < columns.Count; i++)
        {
            if (i > 0)
            {
                this.writer.Write(this.Delimiter);
            }
            if (columns[i].IndexOfAny(this.SpecialChars) == -1)
            {
                this.writer.Write(columns[i]);
            }
            else
            {
                this.writer.Write(this.quotedFormat, columns[i].Replace(this.oneQuote, this.twoQuotes));
            }
        }
        this.writer.Write("\r\n");
    }
}
