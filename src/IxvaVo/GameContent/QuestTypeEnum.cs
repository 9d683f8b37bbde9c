/*
 * Quest kinds; delivery is 0, so a new Quest defaults to it.
 */
namespace IxvaVo.GameContent {
    public enum QuestTypeEnum {
        delivery,
        escort,
        puzzle,
        tutorial,
        exploration
    }   
}
