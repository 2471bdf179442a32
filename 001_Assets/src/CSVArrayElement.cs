using System;

/// <summary>
/// One row of a CSV table, its values found by the column names of the header row
/// </summary>
public class CSVArrayElement
{
	private string[] header;
	private string[] values;

	public CSVArrayElement(string[] header, string[] values)
	{
		this.header = header;
		this.values = values;
	}

	/// <summary>
	/// Gets the value in the column whose header is id (case and surrounding spaces ignored); empty when there is no such column.
	/// </summary>
	public string GetWithId(string id)
	{
		if (header == null || values == null)
		{
			return string.Empty;
		}

		for (int i = 0; i < header.Length; i++)
		{
			if (string.Equals(header[i].Trim(), id, StringComparison.OrdinalIgnoreCase))
			{
				if (i < values.Length)
				{
					return values[i].Trim();
				}
				return string.Empty;
			}
		}

		return string.Empty;
	}
}
