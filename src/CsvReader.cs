/*
 * Parses delimited text from a StreamReader into rows of string columns, one ReadRow call per
 * record. ReadRow takes a line and hands each field to ReadQuotedColumn or ReadUnquotedColumn,
 * which share the currentLine/currentPos cursor. A quoted field may pull further lines from the
 * reader. ReadAll and the static ReadFile loop over ReadRow until it returns false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class CsvReader : Mono.Csv.CsvFileCommon, IDisposable
{
    private StreamReader reader;
    private string currentLine;
    private int currentPos;
    private EmptyLineBehavior emptyLineBehavior;

    /// <summary>
    /// Each row is copied because ReadRow refills one list. Reading stops at end of input, or at an
    /// empty line under EmptyLineBehavior.EndOfFile. Always returns true.
    /// </summary>
    public bool ReadAll( List<List<string>> dataGrid)
    {
        if (dataGrid == null)
        {
            throw new ArgumentNullException("dataGrid");
        }

        var row = new List<string>();
        while (this.ReadRow(row))
        {
            dataGrid.Add(new List<string>(row));
        }
        return true;
    }

    /// <summary>
    /// Disposes the StreamReader, which also closes the stream or file under it, including one the
    /// caller passed in.
    /// </summary>
    public void Dispose()
    {
        this.reader.Dispose();
    }

    private string ReadQuotedColumn()
    {
        // Skips the opening quote. ReadLine strips line breaks, so a break inside the quotes is
        // put back as Environment.NewLine; if input ends first, the text gathered so far is
        // returned with currentLine left null.
        this.currentPos++;
        var stringBuilder = new StringBuilder();
        while (true)
        {
            while (this.currentPos == this.currentLine.Length)
            {
                this.currentLine = this.reader.ReadLine();
                this.currentPos = 0;
                if (this.currentLine == null)
                {
                    return stringBuilder.ToString();
                }
                stringBuilder.Append(Environment.NewLine);
            }
            if (this.currentLine[this.currentPos] == this.Quote)
            {
                int nextPos = this.currentPos + 1;
                // A quote not followed by a second quote closes the field; a doubled quote stands
                // for one literal quote, so "a""b" yields a"b.
                if (nextPos >= this.currentLine.Length || this.currentLine[nextPos] != this.Quote)
                {
                    break;
                }
                this.currentPos++;
            }
            stringBuilder.Append(this.currentLine[this.currentPos++]);
        }
        // Skips the closing quote and keeps any text after it up to the next delimiter, so "ab"c,d
        // gives abc for this column.
        if (this.currentPos < this.currentLine.Length)
        {
            this.currentPos++;
            stringBuilder.Append(this.ReadUnquotedColumn());
        }
        return stringBuilder.ToString();
    }

    public bool ReadRow( List<string> columns)
    {
        if (columns == null)
        {
            throw new ArgumentNullException("columns");
        }
        while (true)
        {
            this.currentLine = this.reader.ReadLine();
            this.currentPos = 0;
            if (this.currentLine == null)
            {
                break;
            }
            // Empty lines are settled before the column loop, which would otherwise turn one into
            // a single empty column: NoColumns returns a row with zero columns, Ignore reads on,
            // EndOfFile reports end of input.
            if (this.currentLine.Length == 0)
            {
                switch (this.emptyLineBehavior)
                {
                    case EmptyLineBehavior.NoColumns:
                        columns.Clear();
                        return true;
                    case EmptyLineBehavior.Ignore:
                        continue;
                    case EmptyLineBehavior.EndOfFile:
                        return false;
                }
            }
            string item;
            int columnCount = 0;
            do
            {
                if (this.currentPos < this.currentLine.Length && this.currentLine[this.currentPos] == this.Quote)
                {
                    item = this.ReadQuotedColumn();
                }
                else
                {
                    item = this.ReadUnquotedColumn();
                }
                // The caller's list is reused: slots are overwritten in place and any extras are
                // trimmed after the loop, so it ends up holding exactly this row.
                if (columnCount < columns.Count)
                {
                    columns[columnCount] = item;
                }
                else
                {
                    columns.Add(item);
                }
                columnCount++;
                // After the last column the cursor is at line end, or currentLine is null if a
                // quoted field ran to end of input; otherwise it sits on a delimiter, which the
                // increment skips. A trailing delimiter adds a final empty column, so a, gives a
                // and an empty string.
                if (this.currentLine == null || this.currentPos == this.currentLine.Length)
                {
                    break;
                }
                this.currentPos++;
            }
            while (this.currentLine != null);
            if (columnCount < columns.Count)
            {
                columns.RemoveRange(columnCount, columns.Count - columnCount);
            }
            return true;
        }
        return false;
    }

    public CsvReader(string path, EmptyLineBehavior emptyLineBehavior = EmptyLineBehavior.NoColumns)
    {
        this.reader = new StreamReader(path);
        this.emptyLineBehavior = emptyLineBehavior;
    }

    public CsvReader(Stream stream, EmptyLineBehavior emptyLineBehavior = EmptyLineBehavior.NoColumns)
    {
        this.reader = new StreamReader(stream);
        this.emptyLineBehavior = emptyLineBehavior;
    }

    public CsvReader(StreamReader reader, EmptyLineBehavior emptyLineBehavior = EmptyLineBehavior.NoColumns)
    {
        this.reader = reader;
        this.emptyLineBehavior = emptyLineBehavior;
    }

    public static List<List<string>> ReadFile(string path, Encoding encoding)
    {
        using (var streamReader = new StreamReader(path, encoding))
        {
            var csvFileReader = new CsvReader(streamReader, EmptyLineBehavior.NoColumns);
            var list = new List<List<string>>();
            if (csvFileReader.ReadAll(list))
            {
                return list;
            }
        }
        return null;
    }

    private string ReadUnquotedColumn()
    {
        int startPos = this.currentPos;
        // Leaves currentPos on the next delimiter or at line end for ReadRow; quote characters
        // inside an unquoted field stay as plain text.
        this.currentPos = this.currentLine.IndexOf(this.Delimiter, this.currentPos);
        if (this.currentPos == -1)
        {
            this.currentPos = this.currentLine.Length;
        }
        if (this.currentPos > startPos)
        {
            return this.currentLine.Substring(startPos, this.currentPos - startPos);
        }
        return string.Empty;
    }
}
