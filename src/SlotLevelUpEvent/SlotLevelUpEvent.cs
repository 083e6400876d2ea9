/*
 * Level-up success carries max bet, bonus and a scene name to unlock. Failure carries only max bet
 * and bonus, with no scene.
 */
namespace SlotLevelUpEvent
{
    public class OnSucessfullLevelUp : GameEvent
    {
        public OnSucessfullLevelUp(int tMaxbet, int tBonus, string sceneName)
        {
            this.maxbet = tMaxbet;
            this.bonus = tBonus;
            this.unlockSceneName = sceneName;
        }
        public int maxbet;
        public int bonus;
        public string unlockSceneName;
    }
   
    public class OnFailLevelUp : GameEvent
    {
        public OnFailLevelUp(int tMaxbet, int tBonus)
        {
			this.maxbet = tMaxbet;
			this.bonus = tBonus;
        }
		public int maxbet;
		public int bonus;
    }
}
