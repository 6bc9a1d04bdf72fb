using FairyGUI;

public class NPCLocation
{
    //左侧NPC
    public static string NPCLocationLeftUp = "leftup";//上面
    /// <summary>
    /// Only the first field uses the "NPCLocation" prefix, and the others use "NPCPosition".
    /// </summary>
    public static string NPCPositionLeftDown = "leftdown"; //下面
    public static string NPCPositionLeftMiddle = "leftmiddle";//中间

    //右侧NPC
    public static string NPCLocationRightUp = "rightup";//上面
    public static string NPCPositionRightDown = "rightdown"; //下面
    public static string NPCPositionRightMiddle = "rightmiddle";//中间
}

public class NPCTextType
{
    /// <summary>
    /// These values choose the dialogue box style, either the human one or the NPC one.
    /// </summary>
    public static string NPCTextTypeHuman = "human";//对话框Human 样式
    public static string NPCTextTypeNPC = "npc";//对话框NPC 样式
}
