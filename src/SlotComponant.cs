/*
 * Builds and holds a fixed table of line patterns for a grid, where each pattern is a SlotLine
 * filled with five (x, y) points. The constructor stores the requested line and column counts,
 * then picks one of two hard-coded tables. Below 50 lines it uses a 30-entry table whose y values
 * run 0 to 2; at 50 or more it uses a 50-entry table whose y values run 0 to 3. Both builders loop
 * over the line count, clear each new line's numberActive flags, fill in the pattern for that
 * index, stamp LineNo with the loop index and append the line to LineList. GetSlotPayLineByIdx
 * then finds a line by that number, so the table must be built before any lookup.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlotComponant
{
	/// <summary>
	/// Filled only by the two builders, in loop order, so list position and LineNo agree after one
	/// build. The field is public, so callers can add or remove lines, and GetSlotPayLineByIdx will
	/// see those changes.
	/// </summary>
	public List<SlotLine> LineList;
    /// <summary>
    /// Number of SlotLine objects each builder creates. The constructor also compares it against 50
    /// to choose the table.
    /// </summary>
    private int _maxLine;
    /// <summary>
    /// Passed to every SlotLine constructor and used as the bound of the flag-clearing loop. The
    /// pattern calls always set indices 0 through 4, whatever this value is.
    /// </summary>
    private int _maxCol;

    /// <summary>
    /// Builds the whole table right away, so a new instance is ready for lookups. No later call is
    /// needed, and calling a builder again appends a second set of lines rather than replacing the
    /// first.
    /// </summary>
    public SlotComponant(int maxline, int maxColumn)
    {		
		// The list must exist before either builder runs, because both builders only append to it.
		LineList = new List<SlotLine>();
		this._maxLine = maxline;
        this._maxCol = maxColumn;

        // Chooses the table by count alone. With maxline 30 the smaller table gives 30 patterns,
        // and with 20 only its first 20 are used. With 50 the larger table gives exactly 50
        // patterns. With 60 it gives those 50 plus 10 lines that match no branch. If maxline is
        // zero or negative, neither loop runs and LineList stays empty.
        if(maxline >= 50)
        {
            SetSlotLineWith50SpecialLine();
        }
        else
            SetSlotLine();
	}

	/// <summary>
	/// Looks a line up by its LineNo value rather than by list position. The result is the same
	/// SlotLine object held in LineList, so changes made through it show up in the table.
	/// </summary>
	public SlotLine GetSlotPayLineByIdx (int lineNo)
	{
		// A linear scan in list order, so the first match wins. If a builder has been called
		// twice, each number appears twice, and the copy from the first build is returned.
		foreach (var item in LineList)
		{
			if(item.LineNo == lineNo)
			{
				return item;
			}
		}
		// Returned when no line carries the number. Examples are any negative value, or 30 when
		// the table was built with 30 lines, since numbering runs 0 to _maxLine - 1. Callers have
		// to check for null.
		return null;
	}

	/// <summary>
	/// Fills LineList with up to 30 patterns whose y values are 0, 1 or 2. For each point the x
	/// value equals the index passed to SetLineIdx, so a pattern reads left to right as five y
	/// values. Indices past 29 match no branch but are still numbered and added.
	/// </summary>
	public void SetSlotLine ()
    {
        for (int i = 0; i < _maxLine; i++)
        {
            // A new SlotLine on every pass, so no two entries share flags or points.
            var Line = new SlotLine(_maxCol);
            for (int j = 0; j < _maxCol; j++)
            {
                // Resets the flags for indices 0 to _maxCol - 1 before the pattern is written.
                // Each line therefore starts with all of these off.
                Line.numberActive[j] = false;
            }
            // The first three patterns are flat. Their y values are 1, then 0, then 2, so index 0
            // is the y = 1 line, not the y = 0 line.
            if (i == 0)
            {
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 1));
                // The same value is written again after the branch chain by the shared assignment.
                Line.LineNo = 0;
            }
            else if (i == 1)
            {
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 0));
                Line.SetLineIdx(4, new Vector2(4, 0));
                Line.LineNo = 1;
            }
            else if (i == 2)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 2));
                Line.LineNo = 2;
            }
            else if (i == 3)
            {
                // Patterns 3 and 4 mirror each other around y = 1. Pattern 3 reads 0,1,2,1,0, a V
                // that bottoms out in the middle, and pattern 4 reads 2,1,0,1,2.
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 0));
                Line.LineNo = 3;
            }
            else if (i == 4)
            {
                // This branch and every later one set no LineNo of their own. They rely on the
                // assignment after the chain.
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 5)
            {
                // Patterns 5 and 6 keep the three middle points on one edge and both ends on y =
                // 1. Pattern 5 reads 1,0,0,0,1 and pattern 6 reads 1,2,2,2,1.
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 0));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 6)
            {
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 7)
            {
                // Patterns 7 and 8 hold an edge for two points, pass through 1 in the middle, then
                // hold the far edge. Pattern 7 reads 0,0,1,2,2 and pattern 8 reads 2,2,1,0,0.
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 8)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 0));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 9)
            {
                // Patterns 9 and 10 start, cross and end on y = 1, swinging to opposite edges at x
                // = 1 and x = 3. Pattern 9 reads 1,2,1,0,1 and pattern 10 reads 1,0,1,2,1.
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 0));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 10)
            {
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 11)
            {
                // Patterns 11 and 12 put both ends on one edge and the middle three points on y =
                // 1. Pattern 11 reads 0,1,1,1,0 and pattern 12 reads 2,1,1,1,2.
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 12)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 13)
            {
                // Patterns 13 and 14 alternate between an edge and the middle at every step.
                // Pattern 13 reads 0,1,0,1,0 and pattern 14 reads 2,1,2,1,2.
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 14)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 15)
            {
                // Patterns 15 and 16 run flat on y = 1 except at the centre point, x = 2, which
                // moves to 0 in pattern 15 and to 2 in pattern 16.
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 16)
            {
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 17)
            {
                // Patterns 17 and 18 keep four points on one edge and send only the centre point
                // to the opposite edge. Pattern 17 reads 0,0,2,0,0 and pattern 18 reads 2,2,0,2,2.
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 0));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 18)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 19)
            {
                // Patterns 19 and 20 put both ends on one edge and the middle three on the other.
                // Pattern 19 reads 0,2,2,2,0 and pattern 20 reads 2,0,0,0,2.
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 20)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 0));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 21)
            {
                // Patterns 21 and 22 start and end on y = 1, with an edge at x = 1 and x = 3 and
                // the opposite edge at x = 2. Pattern 21 reads 1,2,0,2,1 and pattern 22 reads
                // 1,0,2,0,1.
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 22)
            {
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 0));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 23)
            {
                // Patterns 23 and 24 jump between the two edges at every step and never touch y =
                // 1. Pattern 23 reads 0,2,0,2,0 and pattern 24 reads 2,0,2,0,2.
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 24)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 0));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 25)
            {
                // Patterns 25 to 28 all pass through y = 1 only at x = 2 and use the edges
                // elsewhere. For example, 25 reads 2,0,1,2,0 and 28 reads 2,0,1,0,2.
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 26)
            {
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 0));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 27)
            {
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 28)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 0));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 29)
            {
                // Pattern 29 is the last in this table, reading 2,1,0,0,1. With _maxLine above 30,
                // the extra lines keep only the cleared flags and whatever SlotLine holds by
                // default.
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 0));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            // Runs for every index, including those with no matching branch. It makes LineNo equal
            // the loop index, which is what GetSlotPayLineByIdx searches on.
            Line.LineNo = i;
            // Appending in loop order keeps list position equal to LineNo for a single build.
            LineList.Add(Line);
        }
    }

    /// <summary>
    /// Fills LineList with up to 50 patterns whose y values run 0 to 3. It uses the same five-call
    /// layout, with x equal to the SetLineIdx index. Indices past 49 match no branch but are still
    /// numbered and added.
    /// </summary>
    public void SetSlotLineWith50SpecialLine ()
    {
        for (int i = 0; i < _maxLine; i++)
        {
            var Line = new SlotLine(_maxCol);
            for (int j = 0; j < _maxCol; j++)
            {
                // Clears the flags for indices 0 to _maxCol - 1 on each new line, exactly as
                // SetSlotLine does.
                Line.numberActive[j] = false;
            }
            // The first four patterns are flat, in the order y = 1, 0, 2, 3. So indices 0 to 2
            // match the smaller table's first three, and index 3 adds the fourth value.
            if (i == 0)
            {
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 1));
                Line.LineNo = 0;
            }
            else if (i == 1)
            {
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 0));
                Line.SetLineIdx(4, new Vector2(4, 0));
                Line.LineNo = 1;
            }
            else if (i == 2)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 2));
                Line.LineNo = 2;
            }
            else if (i == 3)
            {
                Line.SetLineIdx(0, new Vector2(0, 3));
                Line.SetLineIdx(1, new Vector2(1, 3));
                Line.SetLineIdx(2, new Vector2(2, 3));
                Line.SetLineIdx(3, new Vector2(3, 3));
                Line.SetLineIdx(4, new Vector2(4, 3));
                // Like the other LineNo writes inside branches, this one is repeated by the shared
                // assignment after the chain.
                Line.LineNo = 3;
            }
            else if (i == 4)
            {
                // Patterns 4 to 7 are V shapes spanning three y values. Pattern 4 reads 0,1,2,1,0,
                // pattern 5 reads 3,2,1,2,3, pattern 6 reads 1,2,3,2,1 and pattern 7 reads
                // 2,1,0,1,2.
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 5)
            {
                Line.SetLineIdx(0, new Vector2(0, 3));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 3));
            }
            else if (i == 6)
            {
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 3));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 7)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 8)
            {
                // Patterns 8 to 13 zigzag between two neighbouring y values at every step. For
                // example, pattern 8 reads 0,1,0,1,0 and pattern 13 reads 3,2,3,2,3.
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 9)
            {
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 10)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 3));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 3));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 11)
            {
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 0));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 12)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 13)
            {
                Line.SetLineIdx(0, new Vector2(0, 3));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 3));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 3));
            }
            else if (i == 14)
            {
                // Patterns 14 to 21 climb or fall across the full 0 to 3 range with one flat step
                // or one turn. For example, pattern 14 reads 1,0,1,2,3 and pattern 21 reads
                // 3,3,2,1,0.
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 3));
            }
            else if (i == 15)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 3));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 16)
            {
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 3));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 17)
            {
                Line.SetLineIdx(0, new Vector2(0, 3));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 0));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 18)
            {
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 3));
                Line.SetLineIdx(4, new Vector2(4, 3));
            }
            else if (i == 19)
            {
                Line.SetLineIdx(0, new Vector2(0, 3));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 0));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 20)
            {
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 3));
            }
            else if (i == 21)
            {
                Line.SetLineIdx(0, new Vector2(0, 3));
                Line.SetLineIdx(1, new Vector2(1, 3));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 22)
            {
                // Patterns 22 to 25 keep the middle three points on one value and put the two ends
                // on the values just below and above it. Pattern 22 reads 0,1,1,1,2 and pattern 25
                // reads 2,1,1,1,0.
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 23)
            {
                Line.SetLineIdx(0, new Vector2(0, 3));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 24)
            {
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 3));
            }
            else if (i == 25)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 26)
            {
                // Patterns 26 to 29 change over the first three points and then stay flat, or stay
                // flat and then change. Pattern 26 reads 0,1,2,2,2 and pattern 28 reads 1,1,1,2,3.
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 27)
            {
                Line.SetLineIdx(0, new Vector2(0, 3));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 28)
            {
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 3));
            }
            else if (i == 29)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 30)
            {
                // Patterns 30 to 33 spend three points on an edge value, 0 or 3, and leave it by
                // one step at a time at the other end. Pattern 30 reads 1,2,3,3,3 and pattern 33
                // reads 3,3,3,2,1.
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 3));
                Line.SetLineIdx(3, new Vector2(3, 3));
                Line.SetLineIdx(4, new Vector2(4, 3));
            }
            else if (i == 31)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 0));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 32)
            {
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 33)
            {
                Line.SetLineIdx(0, new Vector2(0, 3));
                Line.SetLineIdx(1, new Vector2(1, 3));
                Line.SetLineIdx(2, new Vector2(2, 3));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 34)
            {
                // Patterns 34 to 47 are mixed shapes, each moving by at most one y value between
                // neighbouring points. Pattern 34 reads 1,0,0,1,2 and pattern 47 reads 2,3,2,1,1.
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 35)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 3));
                Line.SetLineIdx(2, new Vector2(2, 3));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 36)
            {
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 37)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 3));
            }
            else if (i == 38)
            {
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 39)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 3));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 40)
            {
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 3));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 41)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 42)
            {
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 43)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 3));
            }
            else if (i == 44)
            {
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 1));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 45)
            {
                Line.SetLineIdx(0, new Vector2(0, 3));
                Line.SetLineIdx(1, new Vector2(1, 2));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 46)
            {
                Line.SetLineIdx(0, new Vector2(0, 1));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 1));
                Line.SetLineIdx(3, new Vector2(3, 2));
                Line.SetLineIdx(4, new Vector2(4, 2));
            }
            else if (i == 47)
            {
                Line.SetLineIdx(0, new Vector2(0, 2));
                Line.SetLineIdx(1, new Vector2(1, 3));
                Line.SetLineIdx(2, new Vector2(2, 2));
                Line.SetLineIdx(3, new Vector2(3, 1));
                Line.SetLineIdx(4, new Vector2(4, 1));
            }
            else if (i == 48)
            {
                // Patterns 48 and 49 alternate between the two extreme values, 0 and 3, at every
                // step. Pattern 48 reads 0,3,0,3,0 and pattern 49 reads 3,0,3,0,3.
                Line.SetLineIdx(0, new Vector2(0, 0));
                Line.SetLineIdx(1, new Vector2(1, 3));
                Line.SetLineIdx(2, new Vector2(2, 0));
                Line.SetLineIdx(3, new Vector2(3, 3));
                Line.SetLineIdx(4, new Vector2(4, 0));
            }
            else if (i == 49)
            {
                Line.SetLineIdx(0, new Vector2(0, 3));
                Line.SetLineIdx(1, new Vector2(1, 0));
                Line.SetLineIdx(2, new Vector2(2, 3));
                Line.SetLineIdx(3, new Vector2(3, 0));
                Line.SetLineIdx(4, new Vector2(4, 3));
            }

            // Stamps LineNo with the loop index for every line, so lookups by number line up with
            // list positions 0 to _maxLine - 1.
            Line.LineNo = i;
            // Appends in loop order, which keeps list position equal to LineNo for a single build.
            LineList.Add(Line);
        }
    }
}
