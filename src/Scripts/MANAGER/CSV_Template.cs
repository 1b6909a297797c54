/*
 * Loads a table from a text resource, skips the header line and any blank lines, and splits each
 * remaining line into cells with a quote-aware comma split. Each line's cells go to a new row
 * object: the first cell becomes the row's key and the row's own Parse reads the other columns.
 * The shared int and float helpers trim each cell and parse it with the invariant culture, so
 * "1.5" reads as 1.5 under any device locale.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

// 테이블 한 줄 : 첫 칸은 인덱스, 나머지 칸은 각 행 클래스가 읽는다
public abstract class CSV_Row
{
	public int iIndex;

	public abstract void Parse(string[] pColumns);

	protected static int ToInt(string szCell)
	{
		// An empty or malformed cell throws FormatException, which stops loading the whole table.
		return int.Parse(szCell.Trim(), CultureInfo.InvariantCulture);
	}

	protected static float ToFloat(string szCell)
	{
		return float.Parse(szCell.Trim(), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Reads iCount cells in a row, starting at iStart (start 14, count 20 covers cells 14 to 33).
	/// A line with too few cells throws IndexOutOfRangeException.
	/// </summary>
	protected static int[] ToInts(string[] pColumns, int iStart, int iCount)
	{
		int[] pValues = new int[iCount];
		for (int i = 0; i < iCount; ++i)
		{
			pValues[i] = ToInt(pColumns[iStart + i]);
		}
		return pValues;
	}

	protected static float[] ToFloats(string[] pColumns, int iStart, int iCount)
	{
		float[] pValues = new float[iCount];
		for (int i = 0; i < iCount; ++i)
		{
			pValues[i] = ToFloat(pColumns[iStart + i]);
		}
		return pValues;
	}
}

// Resources/CSV/<szName> : 첫 줄은 제목, 그 뒤 한 줄에 한 행, 쉼표로 나눈다
// 쉼표가 든 칸은 "..." 로 감싼다
public class CSV_Template<T> where T : CSV_Row, new()
{
	private Dictionary<int, T> m_pRows = new Dictionary<int, T>();

	public CSV_Template(string szName)
	{
		TextAsset pText = Resources.Load("CSV/" + szName) as TextAsset;

		string[] pLines = pText.text.Split('\n');
		for (int i = 1; i < pLines.Length; ++i)
		{
			// Splitting on '\n' alone leaves the '\r' of CRLF line endings, so it is stripped here
			// before the blank-line check.
			string szLine = pLines[i].TrimEnd('\r');
			if (szLine.Length == 0)
				continue;

			string[] pColumns = Split(szLine);
			T pRow = new T();
			pRow.iIndex = int.Parse(pColumns[0].Trim(), CultureInfo.InvariantCulture);
			pRow.Parse(pColumns);
			// If an index appears twice, the later line replaces the earlier row.
			m_pRows[pRow.iIndex] = pRow;
		}
	}

	// 없는 인덱스는 null
	public T GetIndex(int iIndex)
	{
		T pRow;
		if (m_pRows.TryGetValue(iIndex, out pRow))
			return pRow;
		return null;
	}

	private static string[] Split(string szLine)
	{
		List<string> pColumns = new List<string>();
		StringBuilder pCell = new StringBuilder();
		bool bQuoted = false;

		for (int i = 0; i < szLine.Length; ++i)
		{
			char c = szLine[i];
			// Quote characters are never kept. They only switch the quoted state, so the text
			// "a,b" inside quotes stays one cell, a,b.
			if (c == '"')
			{
				bQuoted = !bQuoted;
			}
			else if (c == ',' && !bQuoted)
			{
				pColumns.Add(pCell.ToString());
				pCell.Length = 0;
			}
			else
			{
				pCell.Append(c);
			}
		}
		// The last cell has no comma after it, so it is added after the loop. For example, a,,b
		// gives three cells with an empty middle one.
		pColumns.Add(pCell.ToString());

		return pColumns.ToArray();
	}
}
