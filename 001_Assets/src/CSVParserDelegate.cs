/// <summary>
/// Parses one CSV text into GVar
/// </summary>
public delegate void CSVParserDelegate(string inputString);
