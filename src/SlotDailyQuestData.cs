using System;

/// <summary>
/// Daily-quest part of SlotUserData, saved with it by BinaryFormatter.
/// </summary>
[Serializable]
public class SlotDailyQuestData
{
}
