using UnityEngine;

/// <summary>
/// Player two's planet, on the right. It spins clockwise, so its obstacles come at the runner from
/// the left, where Player2IA looks for them.
/// </summary>
public class BarrelP2 : BarrelP1 {

	protected override float Direction () {
		return -1;
	}

	protected override void PlaySpeedSound () {
		ManagerAudio.instance.PlaySpeedPlanetPlayerTwo ();
	}
}
