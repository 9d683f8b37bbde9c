/*
 * Plain data class of fourteen float fields, one per named status effect, each a recovery-speed
 * value; it has no methods, so whatever reads it decides the units and how the values apply.
 */
using UnityEngine;

public class ENCHANTMENT_HEAD_RECOVERY_BUFFS
{
    public float CHARM_RECOVERY_SPEED_BUFF;
    public float CRIPPLE_RECOVERY_SPEED_BUFF;
    public float FALL_RECOVERY_SPEED_BUFF;
    public float FEAR_RECOVERY_SPEED_BUFF;
    public float GRAB_RECOVERY_SPEED;
    public float INTERRUPT_RECOVERY_SPEED_BUFF;
    public float PATRIFY_RECOVERY_SPEED_BUFF;
    public float POLYMORPH_RECOVERY_SPEED_BUFF;
    public float ROOT_RECOVERY_SPEED_BUFF;
    public float SILENCE_RECOVERY_SPEED_BUFF;
    public float SLOW_RECOVERY_SPEED_BUFF;
    public float STUN_RECORVERY_SPEED_BUFF;
    public float STASIS_RECOVERY_SPEED_BUFF;
    public float TAUNT_RECOVERY_SPEED_BUFF;
}
