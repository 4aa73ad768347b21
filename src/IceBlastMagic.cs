/*
 * Ice area magic that marks each enemy hit while isColliderOn as iced before damaging it; tick
 * damage is maxDamage over tickUnit times 1.8, e.g. 100 / 10 × 1.8 = 18.
 */
using UnityEngine;

public class IceBlastMagic : ShapeMagic {
  public override void initMagicSpec() {
    MagicInfo info = GameDataManager.instance.magicInfos[8];
    damagePerTick = (int)((float)info.maxDamage / (float)LevelManager.tickUnit * 1.8f);
    stunnigTime = info.typeEffectDuration;
    coolTime = info.coolTime;
    currentCharge = coolTime;
  }

  public override void onHitted (Collider2D enemy) {
    if(isColliderOn) {
      Enemy e = enemy.GetComponent<Enemy>();
      e.statusToIced(stunnigTime);
      e.attacked(damagePerTick, this.GetInstanceID(), stunnigTime, MagicType.ICE);
    }
  }
}
