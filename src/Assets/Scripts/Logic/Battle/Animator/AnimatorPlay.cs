/*
 * Drives a unit's Animator from its EntityBaseData every frame. Playback speed drops to 0 while
 * the battle is paused or the unit is Frozen. When the unit's animation state enum changes,
 * exactly one Animator bool, named after the state, is switched on and the previous one switched
 * off.
 */
using UnityEngine;

namespace WELRINOR
{
    public class AnimatorPlay : MonoBehaviour
    {
        public Animator anim;
        public SkinnedMeshRenderer SkinnedMesh;
        /// <summary>
        /// Name of the Animator bool currently set true, so ChangeAnim can clear it before raising
        /// the next one.
        /// </summary>
        string lastAnim;
        string nextAnim;
        EntityBaseData basedata;
        /// <summary>
        /// Starts at the enum's zero value, so an AnimState equal to that value on the first frame
        /// triggers no ChangeAnim call.
        /// </summary>
        Enum_UnitAnim LastState;
        private void Start()
        {
            lastAnim = "Idle";
            basedata = GetComponent<EntityBaseData>();
        }
        void Update()
        {
            if (Game.C_TempData.Battle != null && basedata != null)
            {
                if (Game.C_TempData.Battle.Pause || basedata.State == Enum_UnitBattle.Frozen)
                {
                    anim.speed = 0;
                }
                else
                {
                    anim.speed = 1;
                }
                // Reacting only to a change keeps the bools from being rewritten every frame.
                // AnimState values outside the four cases still update LastState without touching
                // the Animator.
                if (LastState != basedata.AnimState)
                {
                    switch (basedata.AnimState)
                    {
                        case Enum_UnitAnim.Move:
                            ChangeAnim("Move");
                            break;
                        case Enum_UnitAnim.Attack:
                            ChangeAnim("Attack");
                            break;
                        case Enum_UnitAnim.Idle:
                            ChangeAnim("Idle");
                            break;
                        case Enum_UnitAnim.Enter:
                            ChangeAnim("Enter");
                            break;
                    }
                    LastState = basedata.AnimState;
                }
            }
        }
        /// <summary>
        /// Clears the old bool before setting the new one. Passing the current name sets it false
        /// and then true again, so that bool stays on.
        /// </summary>
        public void ChangeAnim(string nextAnim)
        {
            anim.SetBool(lastAnim, false);
            lastAnim = nextAnim;
            anim.SetBool(nextAnim, true);
        }
    }
}
