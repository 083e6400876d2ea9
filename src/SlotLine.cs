using UnityEngine;

/// <summary>
/// One pay line: for each reel, the cell the line crosses, given as Vector2(column, row).
/// </summary>
public class SlotLine
{
	public int LineNo;
	public Vector2[] LineIdx; // cell the line crosses on each reel
	public bool[] numberActive; // one flag per reel, cleared by SlotComponant

	public SlotLine(int maxColumn)
	{
		LineNo = -1;
		LineIdx = new Vector2[maxColumn];
		numberActive = new bool[maxColumn];

		for (int i = 0; i < maxColumn; i++)
		{
			LineIdx[i] = new Vector2(i, -1);
		}
	}

	public void SetLineIdx(int reel, Vector2 colRow)
	{
		LineIdx[reel] = colRow;
	}
}
