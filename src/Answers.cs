/*
 * Holds the result fields for one answer line and resets them to a sentinel state, where -1 marks
 * unset numbers and (-1,-1) marks an empty column slot. InitValue must run first, since it sizes
 * the per-column array and stores the column count that both reset methods loop over.
 */
using UnityEngine;
using NLog;

public class Answers
{
  public int lineNo;
  public int answerType;
  public int symbol;
  public int amountofSymbol;
  public int lastAnswerIdx;
  public bool lineActive;
  public bool lineBonusActive;
  public int countBonus;
  public bool isFiveKind;

  /// <summary>
  /// One slot per column; (-1,-1) means nothing is stored for that column.
  /// </summary>
  public Vector2[] showAnsInColRow;

  int maxCol;

  public void InitValue (int maxColumn)
  {
    lineNo = -1;
    answerType = -1;
    amountofSymbol = -1;
    lastAnswerIdx = -1;
    symbol = -1;
    lineActive = false;
    lineBonusActive = false;
    countBonus = 0;
    isFiveKind = false;
    maxCol = maxColumn;

    showAnsInColRow = new Vector2[maxColumn];
    for (int i = 0; i < maxColumn ; i++) 
    {
      showAnsInColRow[i] = new Vector2 (-1,-1);
    }

  }

  public void ResetShowAnswerInCol () 
  {
    if (showAnsInColRow == null) return;

    for (int i = 0; i < maxCol ; i++) 
    {
      showAnsInColRow[i] = new Vector2 (-1,-1);
    }
  }

  public void ResetValue ()
  {
    lineNo = -1;
    answerType = -1;
    amountofSymbol = -1;
    lastAnswerIdx = -1;
    symbol = -1;
    lineActive = false;
    lineBonusActive = false;
    countBonus = 0;
    isFiveKind = false;

    for (int i = 0; i < maxCol ; i++) 
    {
      showAnsInColRow[i] = new Vector2 (-1,-1);
    }
  }

}
