/*
 * Task step kinds; key_press is 0 and therefore the default.
 */
using UnityEngine;
namespace IxvaVo.GameContent {
    public enum TaskTypeEnum {
        key_press,
        kill,
        gather,
        solve,
        locate
    }
}
