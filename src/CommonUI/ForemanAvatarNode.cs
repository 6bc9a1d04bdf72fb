/*
 * Fills a FairyGUI avatar component with a foreman's head image, level text and star grade, taking
 * the values from runtime foreman data, a config record or a loosely typed dictionary.
 * ConstructFromXML binds the controllers and children by position, so it must have run before any
 * reload call; each reload overload then writes into those bound fields. Only the dictionary
 * overload sets the typeStatus page to "boss" or "normal", so the other two leave whatever page
 * was last chosen.
 */
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;


namespace CommonUI
{
    public class ForemanAvatarNode : GComponent
    {
        public Controller foreman;
        public Controller typeStatus;
        public GImage background;
        public GLoader avatarIcon;
        public StarGradeNode starNode;
        public CowboyLevelNode levelNode;
        public const string URL = "ui://qplaitbvjbtj1r";

        public void reload(ForemanData data)
        {
            // A null argument leaves the previous avatar, level and stars on screen unchanged.
            if (data == null)
            {
                return;
            }
            avatarIcon.url = data.FullHeadUrl;
            levelNode.title = ObjectConvert.toString(data.Level);
            starNode.reload(data.Grade);
        }

        public void reload(ForemanConfig data)
        {
            avatarIcon.url = data.FullHeadUrl;
            levelNode.title = ObjectConvert.toString(data.DefaultLevel);
            starNode.reload(data.DefaultGrade);
        }
        public void reload(Dictionary<string, object> foremanDict)
        {
            avatarIcon.url = DictionaryConvert.stringValue(foremanDict, "foremanURL");
            levelNode.title = ObjectConvert.toString(DictionaryConvert.intValue(foremanDict, "foremanLevel"));
            // The grade from the dictionary goes straight to the star node, as the Grade and
            // DefaultGrade values do in the other overloads.
            int grade = DictionaryConvert.intValue(foremanDict, "foremanGrade");
            starNode.reload(grade);
            typeStatus.selectedPage = DictionaryConvert.boolValue(foremanDict, "isBoss") ? "boss" : "normal";
        }

        public static ForemanAvatarNode CreateInstance()
        {
            return (ForemanAvatarNode)UIPackage.CreateObject("CommonUI", "ForemanAvatarNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Bindings are positional, so reordering controllers or children in the package layout
            // breaks these casts.
            foreman = GetControllerAt(0);
            typeStatus = GetControllerAt(1);
            background = (GImage)GetChildAt(0);
            avatarIcon = (GLoader)GetChildAt(1);
            starNode = (StarGradeNode)GetChildAt(2);
            levelNode = (CowboyLevelNode)GetChildAt(3);
        }

    }
}// namespace CommonUI
