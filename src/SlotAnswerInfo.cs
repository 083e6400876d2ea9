/*
 * Stores one spin's symbol grid as a column-major array and reads it back by cell or along a pay
 * line. The constructor fixes the size from the row and column counts; SetAnswerList fills cells,
 * GetAnswerByLine follows a SlotLine's positions, and PrintSlotAnswerList logs the grid row by
 * row.
 */
using NLog;
using System.Collections.Generic;
using UnityEngine;

public class SlotAnswerInfo
{
    private static readonly NLog.Logger _logger = LoggerFactory.GetLogger ("SlotAnswerInfo",LogLevel.Unassigned);

    const string payoutHigh = "payouthigh";
    const string payoutLow = "payoutlow";
    const string fiveKind = "fivekind";
    const string bonusGame = "bonusgame";
    const string freespin = "freespin";
    private int[,] _slotAnswerList;
    SlotLine _slotLine;
    Dictionary<string, int> countOfSymbol;

    public Dictionary<int, string> answerOfLine; 
    
    Vector2 rowColAns;

    private int _row;

    private int _col;

    public SlotAnswerInfo (int amountLine, int tRow, int tCol)
    {
        _slotAnswerList = new int[tCol, tRow];
        countOfSymbol = new Dictionary<string, int> ();
        answerOfLine = new Dictionary<int, string> ();
        _row = tRow;
        _col = tCol;
    }

	/// <summary>
	/// LineIdx[idx] supplies x as the column and y as the row; with x 2 and y 1 the third column's
	/// second row is returned. Positions outside the grid throw IndexOutOfRangeException.
	/// </summary>
	public int GetAnswerByLine (SlotLine tSlotLine,int idx) 
	{
        rowColAns = tSlotLine.LineIdx[idx]; 

		return _slotAnswerList [(int)rowColAns.x, (int)rowColAns.y];

	}

    public int GetAnswerList (int tCol, int tRow) 
    {
        return _slotAnswerList[tCol, tRow];
    }

    public void SetAnswerList (int tCol, int tRow, int tValue) 
    {
        _slotAnswerList[tCol, tRow] = tValue;
    }

    public void PrintSlotAnswerList () 
    {
        string s = string.Empty;

        for (int r = 0; r < _row; r++) 
        {
            for (int c = 0; c < _col; c++) 
            {
                s += _slotAnswerList[c, r] + "    ";
            }

            s += "\n";
        }
        _logger.Info(s);
    }
}
