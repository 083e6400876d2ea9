using UnityEngine;
using System.Collections.Generic;
using NLog;

/// <summary>
/// Checks a drawn grid against the pay lines and tells which payout tier it falls in.
///
/// Rules:
/// - Symbol codes are SlotRand's: 1..amountOfNumber are the numbers, then Bonus, Scatter and Wild
///   (amountOfNumber + 1, + 2, + 3). Minimum counts and payouts come from SMPointInfo through
///   SlotCalculateScore: a symbol's minimum count is the smallest count whose payout is above 0.
/// - Only the lines the player bets on are checked, lines 0 to betLines - 1 of SlotComponant's set
///   for the machine. Each line is read from the first reel on.
/// - A line's symbol is its first symbol that is not Wild. Wild stands in for numbers only. The run
///   is the count of reels from the first one holding that symbol or Wild. A line that starts with
///   Wild is also read as a run of Wild alone, and the better paying reading is kept. A line of
///   only Wild, or Wild followed by Bonus or Scatter, is a run of Wild.
/// - A run pays when it reaches the symbol's minimum count. It pays payout<count> of the symbol,
///   counted in line bets, so the coins won are point x bet. Example: 8 8 8 Wild 8 pays payout5 of
///   symbol 8.
/// - A run of Bonus from the first reel that reaches Bonus's minimum count starts the bonus game.
///   Such a line pays nothing itself and is shown as a bonus line.
/// - Scatters count anywhere on the grid, on or off lines. When their count reaches Scatter's
///   minimum count they give payout<count> of Scatter as free spins, and no points.
/// - Five of a kind is a paying run of a number across every reel.
/// - Tiers for the whole grid: low payout when anything pays, high payout when the points reach
///   five times the lines bet (a big win: five times the total bet), no payout when nothing pays.
///   A high win is also a low win. Bonus and free spins are told apart from the tier.
/// </summary>
public class SlotCheckAnswer : MonoBehaviour
{
	private static readonly NLog.Logger _logger = LoggerFactory.GetLogger("SlotCheckAnswer", LogLevel.Unassigned);

	private const int HIGH_PAYOUT_RATIO = 5;

	public class SlotPayoutType
	{
		public double point;
		public bool isPayoutHigh;
		public bool isPayoutLow;
		public bool isPayoutNo;
		public bool isBonus;
		public bool isFreespin;

		public void PrintInfo ()
		{
			_logger.Info("SlotPayoutType :: point = " + point + " high = " + isPayoutHigh + " low = " + isPayoutLow
				+ " no = " + isPayoutNo + " bonus = " + isBonus + " freespin = " + isFreespin);
		}
	}

	public class SlotScatterInfo
	{
		public List<Vector2> _slotScatterInColRow = new List<Vector2>(); // (column, row) of each scatter
	}

	public double _point;
	public int _freespinCount;
	public SlotScatterInfo _slotScatterInfo = new SlotScatterInfo();

	private int _maxLine;
	private int _amountOfNumber;
	private int _maxCol;
	private int _maxRow;
	private SlotAnswerInfo _slotAnsInfo;
	private SlotComponant _slotPayline;
	private SlotCalculateScore _calScore;
	private bool _isMinPayoutSet;
	private Answers[] _answers;

	/// <summary>
	/// tAmountLine and tMaxLine are both the machine's line count. Minimum counts are read at the
	/// first check, so SlotPointManager has loaded by then.
	/// </summary>
	public void InitCheckAnswer (int tAmountLine, int tAmountOfNumber, SlotAnswerInfo tSlotAnsInfo, int tMaxLine, int tMaxCol, int tMaxRow)
	{
		this._maxLine = tMaxLine;
		this._amountOfNumber = tAmountOfNumber;
		this._slotAnsInfo = tSlotAnsInfo;
		this._maxCol = tMaxCol;
		this._maxRow = tMaxRow;
		this._slotPayline = new SlotComponant (_maxLine, _maxCol);
		this._calScore = GameObject.Find ("script--SlotPointInfo").GetComponent<SlotCalculateScore> ();

		this._answers = new Answers[_maxLine];
		for (int i = 0; i < _maxLine; i++) {
			_answers[i] = new Answers ();
			_answers[i].InitValue (_maxCol);
		}
	}

	public SlotPayoutType CheckPayline (int betLines)
	{
		if (!_isMinPayoutSet) {
			_calScore.SetMinPayOutList (_amountOfNumber);
			_isMinPayoutSet = true;
		}
		int bonusIdx = _amountOfNumber + 1;
		int wildIdx = _amountOfNumber + 3;
		SlotPayoutType info = new SlotPayoutType ();

		for (int i = 0; i < _maxLine; i++) {
			Answers ans = _answers[i];
			SlotLine line = _slotPayline.GetSlotPayLineByIdx (i);
			ans.ResetValue ();
			if (i >= betLines)
				continue;

			int first = _slotAnsInfo.GetAnswerByLine (line, 0);
			int count = 0;
			float linePoint = 0;
			if (first == bonusIdx) {
				count = CountRun (line, bonusIdx, false);
				int minBonus = _calScore.GetMinPayOutBySymbol (bonusIdx);
				if (minBonus > 0 && count >= minBonus) {
					ans.lineBonusActive = true;
					ans.countBonus = count;
					ans.symbol = bonusIdx;
					info.isBonus = true;
				}
			} else {
				int symbol = wildIdx;
				for (int c = 0; c < _maxCol; c++) {
					int s = _slotAnsInfo.GetAnswerByLine (line, c);
					if (s != wildIdx) {
						if (s >= 1 && s <= _amountOfNumber)
							symbol = s;
						break;
					}
				}
				count = CountRun (line, symbol, true);
				linePoint = _calScore.GetScoreBySymbolIdx (symbol, count);
				if (first == wildIdx && symbol != wildIdx) {
					int countWild = CountRun (line, wildIdx, false);
					float wildPoint = _calScore.GetScoreBySymbolIdx (wildIdx, countWild);
					if (wildPoint > linePoint) {
						symbol = wildIdx;
						count = countWild;
						linePoint = wildPoint;
					}
				}
				ans.symbol = symbol;
				if (linePoint > 0) {
					ans.lineActive = true;
					ans.isFiveKind = count >= _maxCol && symbol <= _amountOfNumber;
				}
			}

			if (ans.lineActive || ans.lineBonusActive) {
				ans.amountofSymbol = count;
				for (int c = 0; c < count; c++) {
					ans.showAnsInColRow[c] = line.LineIdx[c];
				}
			}
			info.point += linePoint;
		}

		CheckScatter (info);

		info.isPayoutLow = info.point > 0;
		info.isPayoutHigh = info.point >= HIGH_PAYOUT_RATIO * betLines;
		info.isPayoutNo = info.point <= 0;
		this._point = info.point;
		return info;
	}

	/// <summary>
	/// Reels from the first one on that hold the symbol, or Wild when withWild is set.
	/// </summary>
	private int CountRun (SlotLine line, int symbol, bool withWild)
	{
		int wildIdx = _amountOfNumber + 3;
		int count = 0;
		while (count < _maxCol) {
			int s = _slotAnsInfo.GetAnswerByLine (line, count);
			if (s != symbol && !(withWild && s == wildIdx))
				break;
			count++;
		}
		return count;
	}

	private void CheckScatter (SlotPayoutType info)
	{
		int scatterIdx = _amountOfNumber + 2;
		_slotScatterInfo._slotScatterInColRow.Clear ();
		for (int c = 0; c < _maxCol; c++) {
			for (int r = 0; r < _maxRow; r++) {
				if (_slotAnsInfo.GetAnswerList (c, r) == scatterIdx) {
					_slotScatterInfo._slotScatterInColRow.Add (new Vector2 (c, r));
				}
			}
		}
		this._freespinCount = (int)_calScore.GetScoreBySymbolIdx (scatterIdx, _slotScatterInfo._slotScatterInColRow.Count);
		info.isFreespin = _freespinCount > 0;
	}

	/// <summary>
	/// The answer of one line from the last check. Lines not bet on come back inactive.
	/// </summary>
	public Answers GetAnswerList (int line)
	{
		return _answers[line];
	}
}
