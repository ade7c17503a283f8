/// <summary>What CsvReader makes of an empty line: a row of no columns, nothing, or the end of the input.</summary>
public enum EmptyLineBehavior
{
    NoColumns,
    Ignore,
    EndOfFile,
}
