/*
 * Grants one random reward for a spin-game prize tier: Little and Medium each pick one of four
 * rewards (extra spins, coins, diamonds or fuel), with Medium giving larger amounts, while
 * Precious picks diamonds or fuel. Rewards are added straight to the player data and fuel manager
 * singletons.
 */
using UnityEngine;

[AddComponentMenu("OnTheRun/OnTheRunSpinGameManager")]
public class OnTheRunSpinGameManager : Manager<OnTheRunSpinGameManager> {

	public static OnTheRunSpinGameManager Instance {
		get {
			return Get();
		}
	}

	public enum SpinPrizes{
		Little,
		Medium,
		Precious
	}
	protected void SpinGameReward (SpinPrizes prizeType){
		// Base coin prize, so Little gives 100 coins and Medium gives 5 * 100 = 500.
		int coinAmount = 100;

		switch (prizeType) {
			case SpinPrizes.Little:	
				// The integer Random.Range excludes its upper bound, so rnd is 1 to 4, one value
				// for each reward.
				int rnd = UnityEngine.Random.Range(1,5);
				switch (rnd){
					case 1: PlayerPersistentData.Instance.ExtraSpin++; break;
					case 2: PlayerPersistentData.Instance.Coins+= coinAmount; break;
					case 3: PlayerPersistentData.Instance.Diamonds++; break;
					case 4: OnTheRunFuelManager.Instance.Fuel++; break;
					default: break;
				}
				break;
			case SpinPrizes.Medium:
				// Reuses rnd from the Little case, since all sections of a switch share one scope.
				rnd = UnityEngine.Random.Range(1,5);
				switch (rnd){
					case 1: PlayerPersistentData.Instance.ExtraSpin+=2; break;
					case 2: PlayerPersistentData.Instance.Coins+= 5*coinAmount; break;
					case 3: PlayerPersistentData.Instance.Diamonds+= 2; break;
					case 4: OnTheRunFuelManager.Instance.Fuel+=3; break;
					default: break;
				}
				break;
			case SpinPrizes.Precious:
				// rnd is 1 or 2, one for each of the two prizes.
				rnd = UnityEngine.Random.Range(1,3);
				switch (rnd){
					case 1: PlayerPersistentData.Instance.Diamonds+= 25; break;
					case 2: OnTheRunFuelManager.Instance.Fuel+=10; break;
					default: break;
				}
				break;
		}
	}
}
