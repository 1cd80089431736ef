/*
 * A weapon that adds nothing of its own; each frame runs the base weapon Update.
 */
using UnityEngine;

public class meAghasurFireSpitWeapon : meBossWeaponBase {

protected override void Update ()
	{
		base.Update();
	}
}
