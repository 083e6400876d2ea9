/*
 * Button handlers for the bonus-game menu: each OnClicked_Goto method passes a fixed scene name to
 * Loading.Load, and OnClicked_GotoGameplay loads the main menu instead.
 */
using UnityEngine;

[NLog.NLogFilter(true)]
public class BonusGameCtrl : MonoBehaviour {
	
	
	#region OnClicked Callback : Goto Scene
	void OnClicked_GotoGallaxy()
	{
		Loading.Load("BonusGame_Galaxy");
	}
	
	void OnClicked_GotoBurnOut()
	{
		Loading.Load("BonusGame_BurnOut");
	}
	
	void OnClicked_GotoAffrica()
	{
		Loading.Load("BonusGame_Africa");
	}
	
	void OnClicked_GotoWestern()
	{
		Loading.Load("BonusGame_Western");
	}
	
	void OnClicked_GotoWizard()
	{
		Loading.Load("BonusGame_Wizard");
	}
	void OnClicked_GotoNinja()
	{
		Loading.Load("BonusGame_Ninja");
	}

	void OnClicked_GotoBlit()
	{
		Loading.Load("BonusGame_Blit");
	}
	void OnClicked_GotoZombie()
	{
		Loading.Load("BonusGame_Zombie");
	}
	

	void OnClicked_GotoGameplay()
	{
		// Returns to the main menu, where the player picks a slot scene again.
		Loading.Load("MainMenu");
	}
	#endregion
}
