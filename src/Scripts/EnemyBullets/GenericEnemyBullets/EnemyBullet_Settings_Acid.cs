/*
 * Declares an acid enemy-bullet settings type that adds nothing to its base.
 */
using UnityEngine;

public class EnemyBullet_Settings_Acid : EnemyBullet_Settings_Base
{


}
