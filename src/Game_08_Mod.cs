/*
 * Holds game settings set in the inspector and copies them into the menu through Load_Mn and into
 * the game scene through Load_Go.
 */
using UnityEngine;

public class Game_08_Mod : MonoBehaviour 
{
	public int StartCoin = 100;
	public int StartChest = 1;
	public int InvisibleWalln = 10;
	public int MaxChest = 10;
	public int[] BarRandomNumber = {1,1,0,1,4};
	public int StarPower = 10;
	public int BarCoin = 10;
	public int GetCoinSecond = 120;
	public int GetCoinNumber = 10;
	public int MaxCoin = 100;
    public void Load_Mn(Game_08_Mn Game08)
	{
        // These go through the clamping setters, so a StartChest above 5 ends up as 5.
        Game_08_Mn.StartCoins = StartCoin;
        Game_08_Mn.StartChests = StartChest;
	}
	public void Load_Go(Game_08 Game08)
	{
		// Sets how many chest jackpots can be won before the bar removes the chest outcome.
		Game08.UI.Bar.ChestTime = MaxChest;
		// The array is passed by reference, so when the bar sets the chest weight to zero, it
		// writes into this same array.
		Game08.UI.Bar.Dice.mAllInt = BarRandomNumber;
		Game08.StarPower = StarPower;
	}
}
